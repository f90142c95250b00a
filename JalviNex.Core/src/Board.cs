/*
 * Holds the blocks of one board keyed by position, and is where blocks are placed, replaced and
 * removed. Each member that changes blocks updates the dictionary, sets or invalidates each
 * block's Location, records the change in the BoardHistory created by the constructor, and raises
 * BlockAdded, BlockReplaced or BlockRemoved. BoardHistory calls back into these same members to
 * undo and redo, and while it does so its IsHistoryDisabled flag turns the recording step into a
 * no-op. Batch methods take parallel block and position arrays and produce one history entry and
 * one event per call.
 */
using FLib;
using MetroLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime;

namespace JalviNex.Core
{
    [DebuggerDisplay("Name = {Name,nq}, Blocks = {Blocks.Count}")]
    public sealed class Board : INotifyPropertyChanged
    {
        /*==========================================================================================================================================================================================================================================================\
        | Fields
        \==========================================================================================================================================================================================================================================================*/

        private String _Name = String.Empty;
        /// <summary>
        /// Maps each occupied position to its block; a position holds at most one block, and empty
        /// positions have no key.
        /// </summary>
        private readonly Dictionary<Point, IBlock> _Blocks = new Dictionary<Point, IBlock>();
        /// <summary>
        /// Created by the constructor with a reference back to this board, so undo and redo act on
        /// this instance.
        /// </summary>
        private readonly BoardHistory _History;
        private readonly Project _Project;
        
        /*==========================================================================================================================================================================================================================================================\
        | Events
        \==========================================================================================================================================================================================================================================================*/

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // INotifyPropertyChanged

        #region Block Events

        public event EventHandler<BlockEventArgs> BlockAdded;
        public event EventHandler<BlockEventArgs> BlockRemoved;
        public event EventHandler<BlockReplacedEventArgs> BlockReplaced;

        #endregion // Block Events

        /*==========================================================================================================================================================================================================================================================\
        | Properties
        \==========================================================================================================================================================================================================================================================*/

        public String Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // Validation runs before the comparison, so it applies even when the value equals
                // the current name; notification is raised only when the name actually differs.
                Validate.All(() => value, (Validator<String> v) => v.NotNullAndNotWhiteSpace());
                if(this._Name != value)
                {
                    Board.Logger.Debug("Board changed name from '{0}' to '{1}'.", this._Name, value);
                    this._Name = value;
                    PropertyChanged.Raise(this);
                }
            }
        }

        /// <summary>
        /// Exposes the live dictionary through a read-only interface, so callers see later changes
        /// but must use the board's methods to make them.
        /// </summary>
        public IReadOnlyDictionary<Point, IBlock> Blocks
        {
            get
            {
                return this._Blocks;
            }
        }

        public BoardHistory History
        {
            get
            {
                return this._History;
            }
        }

        public Project Project
        {
            get
            {
                return this._Project;
            }
        }

        /// <summary>
        /// Reading an empty position yields null instead of throwing. Writing places the block and
        /// records one history entry: a replace entry when the position was occupied, otherwise an
        /// add entry.
        /// </summary>
        public IBlock this[Point location]
        {
            get
            {
                IBlock oldBlock = null;
                this._Blocks.TryGetValue(location, out oldBlock);
                return oldBlock;
            }
            set
            {
                IBlock oldBlock = null;
                this._Blocks.TryGetValue(location, out oldBlock);
                // History is recorded before the dictionary changes; during undo or redo the
                // history ignores this call, so replaying an entry through the indexer does not
                // create a new one.
                this.History.Add(value, oldBlock, location);
                // The new block gets its location before any event is raised, so handlers already
                // see it at this position.
                value.Location = new Location(this, location);
                this._Blocks[location] = value;

                if(oldBlock != null)
                {
                    // Handlers of BlockReplaced still see the displaced block's old location; only
                    // after they return is it marked invalid.
                    this.BlockReplaced.Raise(this, new BlockReplacedEventArgs(value, oldBlock, location));
                    // NOTE: This must go after event handler:
                    oldBlock.Location = Location.Invalid;
                }
                else
                {
                    this.BlockAdded.Raise(this, new BlockEventArgs(value, location));
                }
                Board.Logger.Info("Block '{0}' at {1} {2}.", value.GetType().FullName, location, oldBlock != null ? "replaced" : "added");
            }
        }

        /*==========================================================================================================================================================================================================================================================\
        | Constructor(s)
        \==========================================================================================================================================================================================================================================================*/

        public Board(Project project)
        {
            this._Project = project;
            this._History = new BoardHistory(this);
        }
 

        /*==========================================================================================================================================================================================================================================================\
        | Method(s)
        \==========================================================================================================================================================================================================================================================*/

        #region GET

        /// <summary>Searches for the first instance of type <typeparamref name="T"/>.
        /// </summary>
        public T Find<T>() where T : class, IBlock
        {
            // Matches the exact runtime type, so subclasses of T are not found; with several
            // matches, which one is returned depends on the dictionary's enumeration order.
            foreach(IBlock block in this._Blocks.Values)
            {
                if(block.GetType() == typeof(T))
                {
                    return (T)block;
                }
            }
            return null;
        }

        /// <summary>Searches for all instances of type <typeparamref name="T"/>.
        /// </summary>
        public IEnumerable<T> FindAll<T>() where T : class, IBlock
        {
            // Evaluated lazily with the same exact-type test; changing the board while the result
            // is being enumerated makes the dictionary enumerator throw InvalidOperationException.
            foreach(IBlock block in this._Blocks.Values)
            {
                if(block.GetType() == typeof(T))
                {
                    yield return (T)block;
                }
            }
        }

        #endregion // GET

        #region CONTAINS/EXISTS
               
        /// <summary>Determines if there is a block at the specified location.
        /// </summary>
        public Boolean Contains(Point location)
        {
            return this._Blocks.ContainsKey(location);
        }

        /// <summary>Determines if the specified block exists.
        /// </summary>
        public Boolean Contains(IBlock block)
        {
            // Scans every value with the default equality comparer, so the cost grows with the
            // number of blocks, unlike the position lookup above.
            return this._Blocks.ContainsValue(block);
        }

        /// <summary>Counts the number of blocks that are of type <typeparamref name="T"/>.
        /// </summary>
        public Int32 CountBlocks<T>() where T : IBlock
        {
            Int32 count = 0;
            foreach(IBlock block in this._Blocks.Values)
            {
                // Exact-type comparison, as in Find, so derived types are not counted.
                if(block.GetType() == typeof(T))
                {
                    count++;
                }
            }
            return count;
        }

        #endregion // CONTAINS/EXISTS 

        #region ADD

        /// <summary>Adds the specified blocks to this board.
        /// </summary>
        public void Add(IBlock[] blocks, Point[] positions)
        {
            Board.Logger.Debug("Adding {0} blocks.", blocks.Length);

            // blocks and positions are parallel: index i of each belongs together, and positions
            // must have at least as many entries as blocks.
            for(int i = 0; i < blocks.Length; i++)
            {
                Point position = positions[i];
                IBlock block = blocks[i];
                block.Location = new Location(this, position);
                // Dictionary.Add throws ArgumentException if the position already holds a block or
                // repeats within the batch, so every position must be empty and distinct; Replace
                // is the member that accepts occupied positions.
                this._Blocks.Add(position, block);
            }
            // The whole batch becomes one history entry and one BlockAdded event, so a single Undo
            // removes all of these blocks together.
            this.History.Add(blocks, positions);
            this.BlockAdded.Raise(this, new BlockEventArgs(blocks, positions));

            Board.Logger.Info("{0} blocks added.", positions.Length);
        }
        #endregion // ADD

        #region REPLACE
        /// <summary>Adds or replaces the specified blocks to this board.
        /// </summary>
        public void Replace(IBlock[] blocks, Point[] positions)
        {
            Board.Logger.Debug("Adding or replacing {0} blocks.", blocks.Length);
            // Collects the displaced block for each index, leaving null where the position was
            // empty; this array is what history and the event receive.
            IBlock[] oldBlocks = new IBlock[blocks.Length];
            for(int i = 0; i < blocks.Length; i++)
            {
                Point position = positions[i];
                IBlock block = blocks[i];
                IBlock oldBlock = null;
                if(this._Blocks.TryGetValue(position, out oldBlock))
                {
                    // Unlike the indexer, the displaced block is invalidated before BlockReplaced
                    // is raised, so handlers of a batch replace see old blocks that already have
                    // an invalid location.
                    oldBlock.Location = Location.Invalid;
                }
                oldBlocks[i] = oldBlock;
                block.Location = new Location(this, position);
                this._Blocks[position] = block;
            }
            this.History.Replace(blocks, oldBlocks, positions);
            this.BlockReplaced.Raise(this, new BlockReplacedEventArgs(blocks, oldBlocks, positions));
            // Null entries in oldBlocks are the positions that were empty. Example: four blocks
            // where only one position was occupied gives addCount 3, logged as 3 added and 1
            // replaced.
            Int32 addCount = oldBlocks.Count(b => b == null);
            Board.Logger.Info("{0} blocks added, {1} replaced.", addCount, blocks.Length - addCount);
        }
        #endregion // REPLACE

        #region REMOVE

        /// <summary>Removes the specified block from this board.
        /// </summary>
        public void Remove(IBlock block)
        {
            // The position comes from the block's own Location, so the block must currently be on
            // this board with a valid location.
            Point position = block.Location.Position;
            this._Blocks.Remove(position);
            block.Location = Location.Invalid;
            // Recorded as a one-element batch, so it is undone the same way as a multi-block
            // removal.
            this.History.Remove(new IBlock[] { block }, new Point[] { position });
            this.BlockRemoved.Raise(this, new BlockEventArgs(block, position));
            Board.Logger.Info("Block '{0}' at {1} removed.", block.GetType().FullName, position);
        }

        /// <summary>Removes the specified blocks from this board.
        /// </summary>
        public void Remove(IBlock[] blocks)
        {
            Board.Logger.Trace("Removing {0} blocks.", blocks.Length);
            // Positions are captured first because the loop below invalidates each block's
            // Location, after which its position can no longer be read from the block.
            var positions = blocks.Select(b => b.Location.Position).ToArray();
            // Here history is recorded before the dictionary changes, while the blocks still carry
            // their locations.
            this.History.Remove(blocks, positions);
            foreach(IBlock block in blocks)
            {
                this._Blocks.Remove(block.Location.Position);
                block.Location = Location.Invalid;
            }
            this.BlockRemoved.Raise(this, new BlockEventArgs(blocks, positions));
            Board.Logger.Info("{0} blocks removed.", positions.Length);
        }
        #endregion // REMOVE

        #region PRIVATE STATICS
        /// <summary>
        /// One logger shared by all boards, under the name Core.Board.
        /// </summary>
        private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("Core.Board");
        #endregion // PRIVATE STATICS
    }
}
