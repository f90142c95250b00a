/*
 * Keeps a linear undo/redo list for one board as a list of HistoryEntry objects plus a cursor:
 * entries before Position are applied, and entries from Position on can be redone. Board calls the
 * Add, Replace and Remove methods after each change, and callers use EditProperties around
 * property edits. Undo and Redo replay an entry through the same Board methods, setting
 * IsHistoryDisabled around the call so that those methods' recording calls return early instead of
 * adding entries. Recording a new change while the cursor is not at the end discards the redo
 * tail.
 */
using FLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JalviNex.Core
{
    public sealed class BoardHistory : INotifyPropertyChanged
    {        /*==========================================================================================================================================================================================================================================================\
        | Fields
        \==========================================================================================================================================================================================================================================================*/

        private readonly Board Board;
        /// <summary>
        /// Index order is change order; entries at and after Position form the redo tail.
        /// </summary>
        private readonly List<HistoryEntry> Entries = new List<HistoryEntry>();
        /// <summary>
        /// Number of applied entries, from 0 to Length; it is also the index of the entry Redo
        /// would apply next.
        /// </summary>
        private Int32 _Position;
        /// <summary>
        /// True only while Undo or Redo replays an entry; each recording method checks it and
        /// returns without adding anything.
        /// </summary>
        internal Boolean IsHistoryDisabled;

        /*==========================================================================================================================================================================================================================================================\
        | Events
        \==========================================================================================================================================================================================================================================================*/
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion // INotifyPropertyChanged

        /*==========================================================================================================================================================================================================================================================\
        | Properties
        \==========================================================================================================================================================================================================================================================*/

        /// <summary>Gets the number of items in this history.
        /// </summary>
        public Int32 Length
        {
            get
            {
                return this.Entries.Count;
            }
        }

        public Int32 Position
        {
            get
            {
                return this._Position;
            }
            private set
            {
                this._Position = value;
                this.PropertyChanged.Raise(this);
            }
        }

        /*==========================================================================================================================================================================================================================================================\
        | Constructors
        \==========================================================================================================================================================================================================================================================*/
        public BoardHistory(Board board)
        {
            this.Board = board;
        }

        /*==========================================================================================================================================================================================================================================================\
        | Method(s)
        \==========================================================================================================================================================================================================================================================*/

        public Boolean Undo()
        {
            // Decrements the cursor first, then undoes the entry it now points at. Example: with
            // Length 3 and Position 3, Undo reverts entry 2 and leaves Position at 2; at Position
            // 0 it returns false and changes nothing.
            if(this.Position > 0)
            {
                this.IsHistoryDisabled = true;
                this.Entries[--this.Position].Undo(this.Board);
                this.IsHistoryDisabled = false;
                return true;
            }
            return false;
        }
        public Boolean Redo()
        {
            // Applies the entry at the cursor and then advances it, the mirror of Undo; when
            // Position equals Length nothing is left to redo and false is returned.
            if(this.Position < this.Length)
            {
                this.IsHistoryDisabled = true;
                this.Entries[this.Position++].Redo(this.Board);
                this.IsHistoryDisabled = false;
                return true;
            }
            return false;
        }

        private void AddEntry(HistoryEntry entry)
        {
            // Dropping the redo tail keeps the list linear. Example: Length 5 and Position 3 after
            // two undos; the entries at 3 and 4 are removed, the new entry is appended, and Length
            // and Position both become 4.
            if(this.Position < this.Length)
            {
                this.Entries.RemoveRange(this.Position, this.Length - this.Position);
            }

            this.Entries.Add(entry);
            this.PropertyChanged.Raise(this, _ => _.Length);
            // NOTE: AFTER we add the entry, we will always be pointing at the current last item
            this.Position++;
        }

        /// <summary>Adds the specified addition to history.
        /// </summary>
        public void Add(IBlock block, IBlock oldBlock, Point position)
        {
            if(this.IsHistoryDisabled)
            {
                return;
            }
            // A non-null old block means the indexer overwrote an occupied position, so undo must
            // put that block back rather than just remove the new one.
            if(oldBlock != null)
            {
                this.AddEntry(new BlockReplaceEntry()
                {
                    OldBlock = oldBlock,
                    NewBlock = block,
                    Position = position,
                });
            }
            else
            {
                this.AddEntry(new BlockAddEntry()
                {
                    Block = block,
                    Position = position,
                });
            }
        }

        public void Add(IBlock[] blocks, Point[] positions)
        {
            if(this.IsHistoryDisabled)
            {
                return;
            }
            this.AddEntry(new ManyBlocksAddEntry()
            {
                Blocks = blocks,
                Positions = positions,
            });
        }

        public void Replace(IBlock[] newBlocks, IBlock[] oldBlocks, Point[] positions)
        {
            if(this.IsHistoryDisabled)
            {
                return;
            }
            // The entry splits the batch into replaced and newly filled positions at construction
            // time, while oldBlocks still shows which is which.
            this.AddEntry(new ManyBlocksReplaceEntry(newBlocks, oldBlocks, positions));
        }

        public void Remove(IBlock[] blocks, Point[] positions)
        {
            if(this.IsHistoryDisabled)
            {
                return;
            }
            this.AddEntry(new BlockRemoveEntry()
            {
                Blocks = blocks,
                Positions = positions
            });
        }

        /// <summary>
        /// Snapshot-based property edits: the entry serializes the block now as its old state, and
        /// the returned object serializes it again on Dispose as its new state. The edits belong
        /// inside a using block so that Dispose runs after them; while a replay is running, a no-op
        /// disposable is returned and nothing is recorded.
        /// </summary>
        public IDisposable EditProperties(IBlock block)
        {
            if(this.IsHistoryDisabled)
            {
                return new DisposableStub();
            }
            EditPropertiesEntry entry = new EditPropertiesEntry()
            {
                Block = block
            };
            entry.Commit();
            // Adding the entry here discards any redo tail, even if the edit that follows changes
            // nothing.
            this.AddEntry(entry);
            return new EditingPropertiesBlock()
            {
                Entry = entry,
            };
        }
    }
}
