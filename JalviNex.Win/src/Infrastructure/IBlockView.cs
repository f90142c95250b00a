using System;
using JalviNex.Core;

namespace JalviNex.Win.Infrastructure
{
    /// <summary>
    /// The view of a block type (see BlockViews.BlockViewAttribute), of one block on a board.
    /// </summary>
    public interface IBlockView
    {
        Type BlockType { get; set; }

        IBlock Block { get; set; }
    }
}
