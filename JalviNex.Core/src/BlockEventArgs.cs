/*
 * Carries the blocks and grid positions an event concerns: either one block with its position, or
 * two arrays read side by side.
 */
using System;

namespace JalviNex.Core
{
    public sealed class BlockEventArgs : EventArgs
    {
        private readonly Point[] _Positions;
        private readonly IBlock[] _Blocks;

        public IBlock[] Blocks => _Blocks;
        public Point[] Positions => _Positions;

        public BlockEventArgs(IBlock block, Point position)
        {
            _Blocks = new[] { block };
            _Positions = new[] { position };
        }

        /// <summary>
        /// The arrays are stored as passed, without copying, and their lengths are not compared.
        /// </summary>
        public BlockEventArgs(IBlock[] blocks, Point[] positions)
        {
            _Blocks = blocks;
            _Positions = positions;
        }
    }
}
