/*
 * Connects a board, its BoardDisplay and the shared UI services: display clicks place the selected
 * toolbox block or change the selection, and double clicks open the block configuration.
 * Selection, copy and paste, dialogs and menus all go through UIData. Every board change sets
 * IsChanged. History changes are republished as CanUndo and CanRedo notifications.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using MetroLog;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Dialogs;
using JalviNex.Win.Project;
using FLib;

namespace JalviNex.Win.Board {
	public class BoardViewModel : INotifyPropertyChanged {
		private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("Win.BoardVM");
		private readonly UIData UIData;
		public Core.Board Board { get { return _Board; } }
		private readonly Core.Board _Board;
		public BoardDisplay Display { get { return _Display; } }
		private readonly BoardDisplay _Display;
		private readonly Core.Project Project;

		#region Properties
		public bool IsChanged { get; set; }
		#endregion

		#region Events
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Constructors
		public BoardViewModel(UIData uiData, Core.Project project, Core.Board board) {
			UIData = uiData;
			Project = project;
			_Board = board;
			_Display = new BoardDisplay(Board, UIData.BlockViewFactory);
			// Clicks arrive already converted to board cell coordinates by the display.
			Display.Click += (s, e) => PlaceOrSelectBlock(e.Position);
			Display.DoubleClick += (s, e) => ShowConfiguration(e.Position);
			// Every board event sets the flag; nothing in this class clears it.
			Board.PropertyChanged += InvalidateIsChanged;
			Board.BlockAdded += InvalidateIsChanged;
			Board.BlockRemoved += InvalidateIsChanged;
			Board.BlockReplaced += InvalidateIsChanged;
			Board.History.PropertyChanged += OnHistoryChanged;
		}
		#endregion

		#region Events
		private void InvalidateIsChanged(object sender, EventArgs e) {
			IsChanged = true;
		}
		#endregion

		#region Methods
		public void PlaceOrSelectBlock(Point position) {
			if (UIData.SelectionManager.IsOfType<ProjectToolboxItem>()) {
				Logger.Debug("Placing selected block at {0}.", position);
				var toolboxItem = UIData.SelectionManager[0] as ProjectToolboxItem;
				// Assigning through the indexer places the new block and fires the board's added
				// or replaced event, which the display and IsChanged both follow.
				Board[position] = UIData.BlockFactory.CreateBlock(toolboxItem.View.BlockType);
				// Holding Ctrl keeps the toolbox item selected, so the same block type can be
				// placed repeatedly.
				if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)) {
					UIData.SelectionManager.Deselect();
				}
			} else {
				var block = Board[position];
				if (block != null) {
					Logger.Debug("Selecting block '{0}'(at {1}).", block.GetType().FullName, position);
					if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
						// With Ctrl the block is added to the selection; without it, it replaces
						// the selection.
						UIData.SelectionManager.SelectMany(new BoardEntry(block, Display));
					} else {
						UIData.SelectionManager.SelectSingle(new BoardEntry(block, Display));
					}
				} else {
					if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)) {
						if (UIData.CopyPasteManager.CanPaste) {
							// An empty cell is selected only while a paste is possible;
							// PasteBlocks later reads this entry as the paste target.
							UIData.SelectionManager.SelectSingle(new EmptyEntry(position, Display));
						} else {
							UIData.SelectionManager.Deselect();
						}
					}
				}
			}
		}
		/// <summary>
		/// An async void method, so the caller does not wait for the configuration to finish.
		/// </summary>
		public async void ShowConfiguration(Point position) {
			var block = Board[position];
			if (block != null) {
				Logger.Debug("Showing configuration for block '{0}' at {1}.", block.GetType().FullName, position);
				// Board selections are cleared before configuring; other selection types are left
				// as they are.
				if (UIData.SelectionManager.IsOfType<BoardEntry>()) {
					UIData.SelectionManager.Deselect();
				}
				await UIData.ConfigManager.Configure(block);
			}
		}
		public void DeleteSelection() {
			if (UIData.SelectionManager.IsOfType<BoardEntry>()) {
				Logger.Debug("Deleting {0} blocks.", UIData.SelectionManager.Count);
				// The query casts each selected item to BoardEntry, which the IsOfType check
				// guards.
				Board.Remove((from BoardEntry bv in UIData.SelectionManager select bv.Block).ToArray());
				UIData.SelectionManager.Deselect();
			}
		}
		public async void ChangeBoardSettings() {
			Logger.Trace("Changing board settings.");
			// The display's current MinSize and BoardSize go to the dialog, and the BoardSize
			// setter re-clamps the returned size anyway.
			var boardSettingsDialog = new BoardSettingsDialog(Display.MinSize, Display.BoardSize, Board.Name);
			var result = await UIData.DialogManager.Show(boardSettingsDialog);
			if (result == DialogResult.Ok) {
				Board.Name = boardSettingsDialog.BoardName;
				Display.BoardSize = boardSettingsDialog.NewSize;
			}
		}
		public void DeleteBoard() {
			Logger.Debug("Deleting board {0}.", Board.Name);
			Project.Data.Boards.Remove(Board);
			// Removes the right-hand menu at slot 1 that Activate adds.
			UIData.MenuManager.RemoveMenu(MenuPlacement.Right, 1);
		}
		public void CutBlocks() {
			if (UIData.SelectionManager.IsOfType<BoardEntry>()) {
				Logger.Debug("Cutting {0} blocks.", UIData.SelectionManager.Count);
				UIData.CopyPasteManager.Cut((from BoardEntry bv in UIData.SelectionManager select bv.Block).ToArray());
				UIData.SelectionManager.Deselect();
			}
		}
		public void CopyBlocks() {
			if (UIData.SelectionManager.IsOfType<BoardEntry>()) {
				Logger.Debug("Copying {0} blocks.", UIData.SelectionManager.Count);
				UIData.CopyPasteManager.Copy((from BoardEntry bv in UIData.SelectionManager select bv.Block).ToArray());
				UIData.SelectionManager.Deselect();
			}
		}
		public void PasteBlocks() {
			if (UIData.CopyPasteManager.CanPaste && UIData.SelectionManager.IsOfType<EmptyEntry>()) {
				Point position = ((EmptyEntry)UIData.SelectionManager[0]).Position;
				Logger.Debug("Pasting blocks at {0}.", position);
				UIData.CopyPasteManager.Paste(Board, position);
				UIData.SelectionManager.Deselect();
			}
		}
		/// <summary>
		/// Undo is available while the history position is above 0, and redo while it is below the
		/// history length.
		/// </summary>
		public bool CanUndo { get { return Board.History.Position > 0; } }
		public void Undo() {
			Logger.Debug("Undoing last action.");
			// Calls the history with no CanUndo check; UndoNoGuard checks first.
			Board.History.Undo();
		}
		public void UndoNoGuard() {
			if (CanUndo) {
				Logger.Debug("Undoing last action.");
				Board.History.Undo();
			}
		}
		public bool CanRedo { get { return Board.History.Position < Board.History.Length; } }
		public void Redo() {
			Logger.Debug("Redoing last undone action.");
			// Calls the history with no CanRedo check; RedoNoGuard checks first.
			Board.History.Redo();
		}
		public void RedoNoGuard() {
			if (CanRedo) {
				Logger.Debug("Redoing last undone action.");
				Board.History.Redo();
			}
		}
		#endregion

		public void Activate() {
			Logger.Info("Activating board {0}.", Board.Name);
			UIData.MenuManager.AddMenu(this, MenuPlacement.Right, 1, "");
		}

		/// <summary>
		/// Any history property change raises both notifications, so bindings re-read both flags.
		/// </summary>
		void OnHistoryChanged(object sender, PropertyChangedEventArgs e) {
			PropertyChanged.Raise(this, _ => _.CanUndo);
			PropertyChanged.Raise(this, _ => _.CanRedo);
		}
	}
}
