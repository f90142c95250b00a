/*
 * Keeps one clipboard of blocks along with each block's offset from the group's top-left corner:
 * Cut holds the removed block objects, and Copy holds a ProjectLoader dump. Paste places the
 * blocks at a base point plus those offsets, then empties the clipboard, as a project change also
 * does.
 */
using System.Linq;
using Caliburn.Micro;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Infrastructure.Messages;

namespace JalviNex.Win.Defaults
{
	internal sealed class BlocksCopyPasteManager : IBlocksCopyPasteManager, IHandle<ActiveProjectChanged>
	{
		public bool CanPaste { get { return Blocks != null || BlocksData != null; } }

		private readonly ProjectLoader ProjectLoader;
		private IBlock[] Blocks;
		private byte[] BlocksData;
		private Point[] Offsets;

		public BlocksCopyPasteManager(ProjectLoader loader, IEventAggregator eventAggregator)
		{
			ProjectLoader = loader;
			eventAggregator.Subscribe(this);
		}

		public void Cut(IBlock[] blocks)
		{
			PrepareOffsets(blocks);
			Blocks = blocks;
			BlocksData = null;
			// Needs at least one block, and removes all of them from the first block's board.
			blocks[0].Location.Board.Remove(blocks);
		}

		public void Copy(IBlock[] blocks)
		{
			PrepareOffsets(blocks);
			Blocks = null;
			BlocksData = ProjectLoader.DumpBlocks(blocks);
		}

		public void Paste(Board board, Point basePosition)
		{
			IBlock[] blocks = Blocks;
			if (BlocksData != null)
			{
				// Copied data is loaded into new block objects instead of reusing the originals.
				blocks = ProjectLoader.LoadBlocks(BlocksData);
			}

			board.Replace(blocks, Offsets.Select(o => new Point(basePosition.X + o.X, basePosition.Y + o.Y)).ToArray());
			Blocks = null;
			BlocksData = null;
			Offsets = null;
		}

		private void PrepareOffsets(IBlock[] blocks)
		{
			// The base takes the smallest X and the smallest Y separately: blocks at (5,3) and
			// (8,7) give offsets (0,0) and (3,4), so pasting at (10,10) puts them at (10,10) and
			// (13,14).
			int baseX = int.MaxValue;
			int baseY = int.MaxValue;
			for (int i = 0; i < blocks.Length; i++)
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

			Offsets = blocks.Select(b => new Point(b.Location.Position.X - baseX, b.Location.Position.Y - baseY)).ToArray();
		}

		public void Handle(ActiveProjectChanged message)
		{
			Blocks = null;
			BlocksData = null;
			Offsets = null;
		}
	}
}
