/*
 * Creates a block view from a block type or from one block.
 */
using System;
using JalviNex.Core;

namespace JalviNex.Win.Infrastructure
{
    public interface IBlockViewFactory
    {
        IBlockView CreateView(Type blockType);

        IBlockView CreateView(IBlock block);
    }
}
