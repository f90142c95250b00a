using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using JalviNex.Core;
using JalviNex.Win.Dialogs;
using JalviNex.Win.Infrastructure;
using FLib;
using MetroLog;

namespace JalviNex.Win.Project
{
    public class BoardViewModel : INotifyPropertyChanged
    {
        private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("Win.BoardVM");

        private readonly IBlockViewFactory BlockViewFactory;
        private readonly IBlockConfigManager ConfigManager;
        private readonly IDialogManager DialogManager;
        private readonly IMenuManager MenuManager;
        private readonly SelectionManager Selection;
        private readonly BlocksCopyPasteManager CopyPaste;

        private readonly Board _Board;
        /// <summary>
        /// Gets the associated board.
        /// </summary>
        public Board Board
        {
            get { return _Board; }
        }

        private readonly BoardDisplay _Display;
        /// <summary>
        /// Gets the display object of this board.
        /// </summary>
        public BoardDisplay Display
        {
            get { return _Display; }
        }

        /// <summary>
        /// Gets or sets whether this board is modified since it was saved for the last time.
        /// </summary>
        public bool IsChanged { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void InvalidateIsChanged(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        /// <summary>
        /// Any change to the history, a property edit or its undo and redo included, is a change.
        /// </summary>
        private void OnHistoryChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
            PropertyChanged.Raise(this, (_) => _.CanUndo);
            PropertyChanged.Raise(this, (_) => _.CanRedo);
        }
        
        /// <summary>
        /// Either places a newly created block or selects a block on the given position depending what was selected
        /// on the toolbox.
        /// </summary>
        /// <param name="position">The position of the block to place/select.</param>
        public void PlaceOrSelectBlock(Point position)
        {
            if (Selection.IsOfType<ProjectToolboxItem>())
            {
                Logger.Debug("Placing selected block at {0}.", position);
                ProjectToolboxItem selected = Selection[0] as ProjectToolboxItem;
                Board[position] = Board.Project.BlockFactory.CreateBlock(selected.View.BlockType);

                if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                    Selection.Deselect();
            }
            else
            {
                IBlock block = Board[position];
                if (block != null)
                {
                    Logger.Debug("Selecting block '{0}'(at {1}).", block.GetType().FullName, position);

                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        Selection.SelectMany(new BoardEntry(block, Display));
                    else
                        Selection.SelectSingle(new BoardEntry(block, Display));
                }
                else
                {
                    if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        // If Ctrl is not pressed and the position we pressed does not have a block on it, 
                        // then we check if we can paste now and if so, we set an empty entry as selected.

                        if (CopyPaste.CanPaste)
                            Selection.SelectSingle(new EmptyEntry(position, Display));
                        else
                            Selection.Deselect();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the configuration dialog for the block at the given position, if there's one.
        /// </summary>
        /// <param name="position">The position of the block to configure.</param>
        public async void ShowConfiguration(Point position)
        {
            IBlock block = Board[position];
            if (block != null)
            {
                Logger.Debug("Showing configuration for block '{0}' at {1}.", block.GetType().FullName, position);
                if (Selection.IsOfType<BoardEntry>())
                    Selection.Deselect();
                await ConfigManager.Configure(block);
            }
        }

        /// <summary>
        /// Deletes the currently selected elements if the selection is of BoardEntry type.
        /// </summary>
        public void DeleteSelection()
        {
            if (Selection.IsOfType<BoardEntry>())
            {
                Logger.Debug("Deleting {0} blocks.", Selection.Count);
                Board.Remove(Selection.Cast<BoardEntry>().Select((e) => e.Block).ToArray());
                Selection.Deselect();
            }
        }

        /// <summary>
        /// Opens the 'Board settings' dialog and applies the changes if the user presses OK.
        /// </summary>
        public async void ChangeBoardSettings()
        {
            Logger.Trace("Changing board settings.");
            BoardSettingsDialog dlg = new BoardSettingsDialog(Display.MinSize, Display.BoardSize, Board.Name);
            DialogResult result = await DialogManager.Show(dlg);

            if (result == DialogResult.Yes)
            {
                Board.Name = dlg.BoardName;
                Display.BoardSize = dlg.NewSize;
            }
        }

        /// <summary>
        /// Deletes the associated board.
        /// </summary>
        public void DeleteBoard()
        {
            Logger.Debug("Deleting board {0}.", Board.Name);
            Board.Project.RemoveBoard(Board);
            MenuManager.RemoveMenu(MenuPlacement.Right, 1);
        }

        /// <summary>
        /// Cuts the blocks in the selection set.
        /// </summary>
        public void CutBlocks()
        {
            if (Selection.IsOfType<BoardEntry>())
            {
                Logger.Debug("Cutting {0} blocks.", Selection.Count);
                CopyPaste.Cut(Selection.Cast<BoardEntry>().Select((e) => e.Block).ToArray());
                Selection.Deselect();
            }
        }

        /// <summary>
        /// Copies the blocks in the selection set.
        /// </summary>
        public void CopyBlocks()
        {
            if (Selection.IsOfType<BoardEntry>())
            {
                Logger.Debug("Copying {0} blocks.", Selection.Count);
                CopyPaste.Copy(Selection.Cast<BoardEntry>().Select((e) => e.Block).ToArray());
                Selection.Deselect();
            }
        }

        /// <summary>
        /// Pastes the blocks that were previously copied or cut by CopyBlocks()/CutBlocks().
        /// </summary>
        public void PasteBlocks()
        {
            if (CopyPaste.CanPaste && Selection.IsOfType<EmptyEntry>())
            {
                Point pos = ((EmptyEntry)Selection[0]).Position;

                Logger.Debug("Pasting blocks at {0}.", pos);
                CopyPaste.Paste(Board, pos);
                Selection.Deselect();
            }
        }

        /// <summary>
        /// Indicates whether can currently undo an action
        /// </summary>
        public bool CanUndo
        {
            get { return Board.History.Position > 0; }
        }

        /// <summary>
        /// Undoes the last action if the history position is not zero.
        /// </summary>
        public void Undo()
        {
            Logger.Debug("Undoing last action.");
            Board.History.Undo();
        }
        
        /// <summary>
        /// Undoes the last action.
        /// </summary>
        public void UndoNoGuard()
        {
            if (CanUndo)
            {
                Logger.Debug("Undoing last action.");
                Board.History.Undo();
            }
        }

        /// <summary>
        /// Indicates whether can currently redo an action
        /// </summary>
        public bool CanRedo
        {
            get { return Board.History.Position < Board.History.Length; }
        }

        /// <summary>
        /// Redoes the last action if it can be done.
        /// </summary>
        public void Redo()
        {
            Logger.Debug("Redoing last undone action.");
            Board.History.Redo();
        }

        /// <summary>
        /// Redoes the last action.
        /// </summary>
        public void RedoNoGuard()
        {
            if (CanRedo)
            {
                Logger.Debug("Redoing last undone action.");
                Board.History.Redo();
            }
        }
        
        /// <summary>
        /// Activates this board by taking the control of commands bar and menu and adding the undo/redo menu on the right.
        /// </summary>
        public void Activate()
        {
            Logger.Info("Activating board {0}.", Board.Name);
            MenuManager.AddMenu(this, MenuPlacement.Right, 1, "");
        }

        public BoardViewModel(Board board, IBlockViewFactory bvFactory, IBlockConfigManager configManager, IDialogManager dialogManager,
            IMenuManager menuManager, SelectionManager selection, BlocksCopyPasteManager copyPaste)
        {
            _Board = board;
            BlockViewFactory = bvFactory;
            ConfigManager = configManager;
            DialogManager = dialogManager;
            MenuManager = menuManager;
            Selection = selection;
            CopyPaste = copyPaste;
            
            _Display = new BoardDisplay(Board, BlockViewFactory);
            Display.Click += (s, e) => PlaceOrSelectBlock(e.Position);
            Display.DoubleClick += (s, e) => ShowConfiguration(e.Position);
            
            Board.PropertyChanged += InvalidateIsChanged;
            Board.BlockAdded += InvalidateIsChanged;
            Board.BlockRemoved += InvalidateIsChanged;
            Board.BlockReplaced += InvalidateIsChanged;
            Board.History.PropertyChanged += OnHistoryChanged;
        }
    }
}
