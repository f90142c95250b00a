using System;

namespace JalviNex.Core
{
    public sealed class BoardEventArgs : EventArgs
    {
        public Board Board { get; }

        /// <summary>
        /// True when the board was removed, false when it was added.
        /// </summary>
        public Boolean Removed { get; }

        public BoardEventArgs(Board board, Boolean removed)
        {
            Board = board;
            Removed = removed;
        }
    }
}
