/*
 * Carries the data of a block replacement as three parallel arrays, where index i pairs a new
 * block, the block it displaced and the position both share; the single-block constructor wraps
 * each value in a one-element array, so handlers read both forms the same way.
 */
using System;

namespace JalviNex.Core
{
    public sealed class BlockReplacedEventArgs : System.EventArgs
    {
        private readonly Point[] _Positions;
        private readonly IBlock[] _OldBlocks;
        private readonly IBlock[] _NewBlocks;

        public IBlock[] NewBlocks
        {
            get
            {
                return this._NewBlocks;
            }
        }

        public IBlock[] OldBlocks
        {
            get
            {
                return this._OldBlocks;
            }
        }

        public Point[] Positions
        {
            get
            {
                return this._Positions;
            }
        }


        public BlockReplacedEventArgs(IBlock newBlock, IBlock oldBlock, Point position)
        {
            this._OldBlocks = new[] { oldBlock };
            this._NewBlocks = new[] { newBlock };
            this._Positions = new[] { position };
        }

        /// <summary>
        /// Stores the given arrays as they are, so a null entry in oldBlocks, which marks an empty
        /// position that was filled, reaches handlers unchanged.
        /// </summary>
        public BlockReplacedEventArgs(IBlock[] newBlocks, IBlock[] oldBlocks, JalviNex.Core.Point[] positions)
        {
            this._OldBlocks = oldBlocks;
            this._NewBlocks = newBlocks;
            this._Positions = positions;
        }
    }
}
