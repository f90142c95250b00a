/*
 * Holds a group of blocks for one later paste: cut blocks are kept as objects, copied blocks as a
 * dump from ProjectLoader, and both keep each block's offset from the group's top-left corner.
 * Paste places the blocks at a base position plus those offsets, then clears all stored state.
 */
using System;
using System.Linq;
using JalviNex.Core;

namespace JalviNex.Win.Infrastructure
{
  public sealed class BlocksCopyPasteManager
  {
    private readonly ProjectLoader ProjectLoader;

    private IBlock[] Blocks;
    private byte[]   BlocksData;
    private Point[]  Offsets;
    public bool CanPaste { get { return Blocks != null || BlocksData != null; } }

    public void Cut(IBlock[] blocks)
    {
      PrepareOffsets(blocks);
      Blocks     = blocks;
      BlocksData = null;
      // An empty array throws here because blocks[0] is read. The whole group is removed from the
      // first block's board.
      blocks[0].Location.Board.Remove(blocks);
    }

    public void Copy(IBlock[] blocks)
    {
      PrepareOffsets(blocks);
      Blocks     = null;
      BlocksData = ProjectLoader.DumpBlocks(blocks);
    }

    public void Paste(Board board, Point basePosition)
    {
      var blocks = BlocksData != null
        ? ProjectLoader.LoadBlocks(BlocksData, board.Project.BlockFactory)
        : this.Blocks;

      board.Replace(blocks, Offsets.Select(o =>
        new Point(
          basePosition.X + o.X,
          basePosition.Y + o.Y)).ToArray());

      Blocks     = null;
      BlocksData = null;
      Offsets    = null;
    }

    public BlocksCopyPasteManager(ProjectLoader loader)
    {
      this.ProjectLoader = loader;
    }

    private void PrepareOffsets(IBlock[] blocks)
    {
      var baseX = int.MaxValue;
      var baseY = int.MaxValue;

      for (var i = 0; i < blocks.Length; i++)
      {
        if (blocks[i].Location.Position.X < baseX)
        {
          baseX = blocks[i].Location.Position.X;
        }

        if (blocks[i].Location.Position.Y < baseY)
        {
          baseY = blocks[i].Location.Position.Y;
        }
      }

      // Example: blocks at (10,40) and (30,20) give a base of (10,20) and offsets (0,20) and
      // (20,0). Pasting at (100,100) then puts them at (100,120) and (120,100).
      Offsets = blocks.Select(b =>
        new Point(
          b.Location.Position.X - baseX,
          b.Location.Position.Y - baseY)).ToArray();
    }
  }
}
