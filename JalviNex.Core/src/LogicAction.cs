namespace JalviNex.Core
{
    /// <summary>
    /// Actions a runner can take after a block was run.
    /// </summary>
    public enum LogicAction
    {
        /// <summary>
        /// Call into a function.
        /// </summary>
        Call = 0,

        /// <summary>
        /// Return from a function.
        /// </summary>
        Return = 1,

        /// <summary>
        /// Move on to the next block.
        /// </summary>
        MoveNext = 2
    }
}
