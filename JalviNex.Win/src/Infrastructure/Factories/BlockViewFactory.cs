/*
 * Resolves block views from the container by a name built from the block type. Each view is tagged
 * with that type, and the block overload also attaches the block itself.
 */
using JalviNex.Core;
using Ninject;
using Ninject.Syntax;
using System;

namespace JalviNex.Win.Infrastructure.Factories
{
  internal sealed class BlockViewFactory : IBlockViewFactory
  {
    private readonly IResolutionRoot ResolutionRoot;

    public IBlockView CreateView(Type blockType)
    {
      var view = ResolutionRoot.Get<IBlockView>(Identifiers.GetBlockViewIdFor(blockType));
      // A null view is returned unchanged, so callers must check the result for null.
      if (view != null)
      {
        view.BlockType = blockType;
      }
      return view;
    }

    public IBlockView CreateView(IBlock block)
    {
      var view = CreateView(block.GetType());
      if (view != null)
      {
        view.Block = block;
      }
      return view;
    }

    public BlockViewFactory(IResolutionRoot resolutionRoot)
    {
      this.ResolutionRoot = resolutionRoot;
    }
  }
}
