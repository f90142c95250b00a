using System.Collections.Generic;

namespace JalviNex.Core
{
    /// <summary>
    /// Runner states.
    /// </summary>
    public enum RunnerState
    {
        /// <summary>
        /// Runner is stopped, not running.
        /// </summary>
        Stopped = 0,

        /// <summary>
        /// Runner is running scripts.
        /// </summary>
        Running = 1,

        /// <summary>
        /// Runner stopped due to an error.
        /// </summary>
        Error = 2
    }

    /// <summary>
    /// Interface describing a runner.
    /// </summary>
    public interface IRunner
    {
        /// <summary>
        /// Gets the state of this runner.
        /// </summary>
        RunnerState State { get; }

        /// <summary>
        /// Gets the last location.
        /// </summary>
        Location PreviousLocation { get; }

        /// <summary>
        /// Gets the location of the current block.
        /// </summary>
        Location CurrentLocation { get; }

        /// <summary>
        /// Gets the call stack.
        /// </summary>
        Stack<StackFrame> CallStack { get; }

        /// <summary>
        /// Starts running scripts.
        /// </summary>
        /// <returns>Null if nothing wrong happened while running, an error otherwise.</returns>
        StepError Start();

        /// <summary>
        /// Steps the current block.
        /// </summary>
        /// <returns>Null if nothing wrong happened while running, an error otherwise.</returns>
        StepError Step();

        /// <summary>
        /// Stops the current runner.
        /// </summary>
        void Stop();
    }
}
