namespace JalviNex.Core
{
    /// <summary>
    /// Execution states.
    /// </summary>
    public enum ExecutionState
    {
        /// <summary>
        /// Execution went well.
        /// </summary>
        Good = 0,

        /// <summary>
        /// Execution failed with an error.
        /// </summary>
        Error = 1
    }
}
