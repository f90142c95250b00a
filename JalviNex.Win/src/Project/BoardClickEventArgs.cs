using System;

namespace JalviNex.Win.Project
{
    /// <summary>
    /// This class describes a board click event.
    /// </summary>
    public sealed class BoardClickEventArgs : EventArgs
    {
        public readonly Core.Point Position = Core.Point.Invalid;
        public BoardClickEventArgs(Core.Point pos)
        {
            Position = pos;
        }
    }
}
