/*
 * Defines the undo/redo records stored by BoardHistory. Each entry keeps the blocks and positions
 * of one change and reverses or reapplies it by calling the public Board methods, which would
 * record new history if BoardHistory did not disable recording during the replay. Property edits
 * work differently: they are captured as BSON snapshots of the block and restored onto the same
 * object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace JalviNex.Core
{
    abstract class HistoryEntry
    {
        public abstract void Undo(Board board);
        public abstract void Redo(Board board);
      

    }
    sealed class BlockAddEntry : HistoryEntry
    {
        public IBlock Block;
        public Point Position = Point.Invalid;
        public override void Undo(Board board)
        {
            // Removes by the block's current Location, so this relies on the block still sitting
            // where it was added.
            board.Remove(this.Block);
        }

        public override void Redo(Board board)
        {
            board[this.Position] = this.Block;
        }
    }
    sealed class ManyBlocksAddEntry : HistoryEntry
    {
        public IBlock[] Blocks;
        public Point[] Positions;
        public override void Undo(Board board)
        {
            board.Remove(this.Blocks);
        }

        public override void Redo(Board board)
        {
            board.Add(this.Blocks, this.Positions);
        }
    }
    sealed class BlockReplaceEntry : HistoryEntry
    {
        public IBlock OldBlock;
        public IBlock NewBlock;
        public Point Position = Point.Invalid;
        public override void Undo(Board board)
        {
            board[this.Position] = this.OldBlock;
        }

        public override void Redo(Board board)
        {
            board[this.Position] = this.NewBlock;
        }

    }
    sealed class ManyBlocksReplaceEntry : HistoryEntry
    {
        private IBlock[] NewBlocks;
        private Point[] Positions;

        private IBlock[] OldBlocks;
        private Point[] OldPositions;
        private IBlock[] NewBlocksToRemove;
        public ManyBlocksReplaceEntry(IBlock[] newBlocks, IBlock[] oldBlocks, Point[] positions)
        {
            this.NewBlocks = newBlocks;
            this.Positions = positions;
            // Splits the batch by whether a block was displaced. Example: positions A, B, C with
            // old blocks x, null, z give OldPositions A and C, OldBlocks x and z, and
            // NewBlocksToRemove holding the new block placed at B.
            this.OldPositions = positions.Where((p, i) => oldBlocks[i] != null).ToArray();
            this.OldBlocks = oldBlocks.Where(p => p != null).ToArray();
            this.NewBlocksToRemove = NewBlocks.Where((b, i) => oldBlocks[i] == null).ToArray();
        }
        public override void Undo(Board board)
        {
            // Putting x and z back with Replace also invalidates the new blocks at those
            // positions; the new blocks on formerly empty positions are then removed outright.
            if(OldBlocks.Length > 0)
            {
                board.Replace(OldBlocks, OldPositions);
            }
            board.Remove(NewBlocksToRemove);
        }

        public override void Redo(Board board)
        {
            // Redo replays the full batch, including the positions that were empty before.
            board.Replace(this.NewBlocks, this.Positions);
        }
    }
    sealed class BlockRemoveEntry : HistoryEntry
    {
        public IBlock[] Blocks;
        public Point[] Positions;
        public override void Undo(Board board)
        {
            board.Add(this.Blocks, this.Positions);
        }

        public override void Redo(Board board)
        {
            board.Remove(this.Blocks);
        }
    }
    sealed class EditPropertiesEntry : HistoryEntry
    {
        public IBlock Block;
        private Byte[] OldProperties;
        private Byte[] NewProperties;

        private static JsonSerializer Serializer = new JsonSerializer();
        public override void Undo(Board board)
        {
            this.Restore(this.OldProperties);
        }

        public override void Redo(Board board)
        {
            this.Restore(this.NewProperties);
        }

        /// <summary>
        /// The first call stores the snapshot as the old state; every later call overwrites the new
        /// state, so the last Dispose wins.
        /// </summary>
        public void Commit()
        {

            MemoryStream result = new MemoryStream(1024);
            using(var writer = new BsonWriter(result))
            {
                Serializer.Serialize(writer, this.Block);
            }
            // MemoryStream.ToArray still works after the stream is closed, so reading the buffer
            // after the writer is disposed is valid.
            if(this.OldProperties == null)
            {
                this.OldProperties = result.ToArray();
            }
            else
            {
                this.NewProperties = result.ToArray();
            }
        }

        private void Restore(Byte[] data)
        {
            using(var reader = new BsonReader(new MemoryStream(data)))
            {
                // Populate writes the snapshot into the existing block instead of creating a new
                // one, so references held by the board and by other entries stay valid.
                Serializer.Populate(reader, this.Block);
            }
        }
    }
    sealed class EditingPropertiesBlock : IDisposable
    {
        public EditPropertiesEntry Entry;
        public void Dispose()
        {
            this.Entry.Commit();
        }
    }
    /// <summary>
    /// Returned when recording is disabled, so callers can use the same using pattern either way.
    /// </summary>
    sealed class DisposableStub : IDisposable
    {
        public void Dispose()
        {

        }
    }
}
