using MetroLog;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using JalviNex.Core.Utilities;
using FLib;

namespace JalviNex.Core.Utilities
{
    /// <summary>
    /// Wraps a runner for execution in a separate tasks.
    /// </summary>
    public sealed class ParallelRunner : INotifyPropertyChanged
    {
        /// <summary>
        /// A single logger is shared by all wrapped runners.
        /// </summary>
        private static readonly MetroLog.ILogger Logger = MetroLog.LogManagerFactory.DefaultLogManager.GetLogger("Core.ParallelRunner");
        private readonly IRunner _Runner;
        private Boolean _IsRunning;

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Gets if this runner is currently running or not.
        /// </summary>
        public Boolean IsRunning
        {
            get { return _IsRunning; }
            set
            {
                if (value != _IsRunning)
                {
                    _IsRunning = value;
                    this.PropertyChanged.Raise(this, "IsRunning");
                }
            }
        }

        /// <summary>
        /// Gets the runner this instance is using.
        /// </summary>
        public IRunner Runner
        {
            get { return _Runner; }
        }

        /// <summary>
        /// Gets the current state.
        /// </summary>
        public RunnerState State { get; private set; }

        /// <summary>
        /// Gets the previous location.
        /// </summary>
        public Location PreviousLocation { get; private set; }

        /// <summary>
        /// Gets the current locaitno.
        /// </summary>
        public Location CurrentLocation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelRunner"/> class.
        /// </summary>
        /// <param name="runner">The runner.</param>
        public ParallelRunner(IRunner runner)
        {
            _Runner = runner;
            // Syncing in the constructor fills State and CurrentLocation before any run, so
            // bindings show the runner's starting state.
            this.Sync();
            Logger.Info("Runner {0} wrapped.", runner.GetType().Name);
        }

        /// <summary>
        /// Starts the scripting within a task.
        /// </summary>
        /// <returns>Any error encountered.</returns>
        public async Task<StepError> Start()
        {
            Logger.Trace("Starting.");
            this.IsRunning = true;
            // The runner works on a pool thread; the lines after the await continue on the
            // caller's context, so property change events are raised there.
            StepError error = await Task.Run(() => this.Runner.Start());
            // Sync runs before IsRunning goes false, so listeners reacting to that change already
            // see the updated state and locations.
            this.Sync();
            this.IsRunning = false;
            return error;
        }

        /// <summary>
        /// Steps the scripting within a task.
        /// </summary>
        /// <returns>Any error encountered.</returns>
        public async Task<StepError> Step()
        {
            Logger.Trace("Stepping.");
            this.IsRunning = true;
            StepError error = await Task.Run(() => this.Runner.Step());
            this.Sync();
            this.IsRunning = false;
            return error;
        }

        /// <summary>
        /// Performs a fast or slow run until an error or cancellation occurs.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Should be an error if one occurs.</returns>
        public async Task<StepError> Run(CancellationToken cancellationToken = default(CancellationToken))
        {
            Logger.Debug("Performing fast-run.");
            // State is set to Running at once so the UI shows it before the background loop
            // starts; Sync later replaces it with the runner's real state.
            this.State = RunnerState.Running;
            this.PropertyChanged.Raise(this, "State");
            this.IsRunning = true;
            StepError error = await Task.Run(() =>
            {
                StepError err = null;

                // At least one step always runs, even if cancellation was already requested.
                do
                {
                    err = this.Runner.Step();
                }
                // The loop stops when the runner leaves Running, for example on Stopped or Error,
                // or when cancellation is seen between steps; a step in progress is not
                // interrupted.
                while (this.Runner.State == RunnerState.Running &&
                       !cancellationToken.IsCancellationRequested);

                // Only the error from the last step is returned; earlier steps are expected to
                // return null while the runner keeps running.
                return err;
            });

            if (cancellationToken.IsCancellationRequested)
            {
                Logger.Debug("Run cancelled.");
            }

            this.Sync();
            this.IsRunning = false;
            return error;
        }

        /// <summary>
        /// Stops the scripting within a task.
        /// </summary>
        /// <returns>For await compatiblity</returns>
        public async Task Stop()
        {
            Logger.Trace("Stopping.");
            this.IsRunning = true;
            await Task.Run(() => this.Runner.Stop());
            this.Sync();
            this.IsRunning = false;
        }

        /// <summary>
        /// Syncs the state of this instance with those of the underlying runner.
        /// </summary>
        private void Sync()
        {
            Logger.Trace("Syncing.");
            this.State = Runner.State;
            // Each sync moves the current location into PreviousLocation, so PreviousLocation
            // means the location at the previous sync, not the runner's own previous location.
            this.PreviousLocation = this.CurrentLocation;
            this.CurrentLocation = Runner.CurrentLocation;
            this.PropertyChanged.Raise(this, "State");
            this.PropertyChanged.Raise(this, "PreviousLocation");
            this.PropertyChanged.Raise(this, "CurrentLocation");
        }
    }
}
