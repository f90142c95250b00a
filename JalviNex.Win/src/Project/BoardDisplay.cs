/*
 * Shows a Board as a scrollable grid of square cells: a Canvas inside a ScrollViewer, with one
 * view per occupied cell placed at its column and row times EntrySize. Views are created lazily,
 * because LastLoad marks the loaded top-left rectangle, LoadBlocks widens it as the viewport grows
 * or scrolls, and the Board's add, remove and replace events update only cells inside it.
 * RealBoardSize tracks the highest occupied column and row, and BoardSize, the canvas size in
 * cells, grows to cover both that extent and the viewport. Overlay borders mark highlighted, error
 * and current cells, and mouse presses become cell coordinates for Click and DoubleClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;
using FLib;
using Point = JalviNex.Core.Point;

namespace JalviNex.Win.Project
{

	public sealed class BoardDisplay : ContentControl
	{

		/// <summary>
		/// These are read once, when the type is first used, so the resource keys must already be
		/// loaded in the application before any BoardDisplay is built.
		/// </summary>
		private static readonly Brush ContainerBackground = (Brush)Application.Current.Resources["EntryContainerBackground"];
		private static readonly Style HighlightedFieldStyle = (Style)Application.Current.Resources["HighlightedFieldStyle"];
		private static readonly Style ErrorFieldStyle = (Style)Application.Current.Resources["ErrorFieldStyle"];
		private static readonly Style CurrentFieldStyle = (Style)Application.Current.Resources["CurrentFieldStyle"];
		/// <summary>
		/// Cell side in pixels, stored as a double resource and truncated to int; every
		/// cell-to-pixel and pixel-to-cell conversion uses it.
		/// </summary>
		private static readonly int EntrySize = (int)(double)Application.Current.Resources["DefaultEntrySize"];

		private readonly Board Board;
		private readonly IBlockViewFactory BlockViewFactory;

		private readonly Border ErrorBorder;
		private readonly Border CurrentBorder;
		private readonly ScrollViewer ScrollViewer;

		private readonly Canvas Container;

		/// <summary>
		/// Views of occupied cells inside the loaded area, keyed by cell; removal and replacement
		/// look views up here.
		/// </summary>
		private readonly Dictionary<Point, IBlockView> DisplayedBlocks = new Dictionary<Point, IBlockView>();
		private readonly Dictionary<Point, Border> HighlightedFields = new Dictionary<Point, Border>();

		/// <summary>
		/// Canvas size in cells, kept by the BoardSize setter at least MinSize.
		/// </summary>
		private Point _BoardSize = new Point();

		/// <summary>
		/// Highest occupied column and row indices, not counts. The backing field is set first
		/// because MinSize reads it, and the Max with the current BoardSize means this setter only
		/// ever grows the canvas, even when a removal lowers the extent.
		/// </summary>
		private Point RealBoardSize {
			get { return _RealBoardSize; }
			set {
				_RealBoardSize = value;
				BoardSize = new Point(
					Math.Max(BoardSize.X, (value.X + 1)),
					Math.Max(BoardSize.Y, (value.Y + 1))
				);
			}
		}
		/// <summary>
		/// The visible area in whole cells, rounded up, or the occupied cells counted up to the
		/// highest index if that is larger. A 250 px wide viewport with 50 px cells gives 5.
		/// </summary>
		public Point MinSize {
			get {
				return new Point(
					Math.Max((int)Math.Ceiling(ScrollViewer.ViewportWidth / EntrySize), RealBoardSize.X + 1),
					Math.Max((int)Math.Ceiling(ScrollViewer.ViewportHeight / EntrySize), RealBoardSize.Y + 1)
				);
			}
		}

		/// <summary>
		/// Setting clamps up to MinSize and resizes the canvas: with MinSize (5,4), assigning (3,6)
		/// stores (5,6).
		/// </summary>
		public Point BoardSize {
			get { return _BoardSize; }
			set {
				_BoardSize = new Point(Math.Max(value.X, MinSize.X), Math.Max(value.Y, MinSize.Y));
				UpdateSize();
			}
		}

		public event EventHandler<BoardClickEventArgs> Click;
		public event EventHandler<BoardClickEventArgs> DoubleClick;

		/// <summary>
		/// Loaded columns and rows as counts: cells with X below LastLoad.X and Y below LastLoad.Y
		/// have views.
		/// </summary>
		private Point LastLoad = new Point();
		private Point _RealBoardSize = new Point();

		public BoardDisplay(Board board, IBlockViewFactory bvFactory) {

			Focusable = false;

			HorizontalAlignment = HorizontalAlignment.Stretch;
			VerticalAlignment = VerticalAlignment.Stretch;

			Container = new Canvas() {
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Top,
				Background = ContainerBackground,
				SnapsToDevicePixels = true
			};

			ScrollViewer = new ScrollViewer() {
				Content = Container,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto
			};

			ErrorBorder = new Border() { 
				Width = EntrySize, 
				Height = EntrySize, 
				Visibility = Visibility.Hidden, 
				Style = ErrorFieldStyle
			};

			CurrentBorder = new Border() { 
				Width = EntrySize, 
				Height = EntrySize, 
				Visibility = Visibility.Hidden, 
				Style = CurrentFieldStyle
			};

			Container.Children.Add(ErrorBorder);
			Container.Children.Add(CurrentBorder);

			Container.MouseDown += OnMouseDownOverContainer;

			ScrollViewer.ScrollChanged += OnScrollChanged;

			this.Board = board;
			this.BlockViewFactory = bvFactory;

			// Needs Board assigned above, since it scans Board.Blocks. Before layout the viewport
			// is zero, so MinSize is just the occupied extent and an empty board starts as a 1 by
			// 1 canvas.
			UpdateRealSize(new Point(0, 0));

			this.Board.BlockAdded += OnBlockAdded;
			this.Board.BlockRemoved += OnBlockRemoved;
			this.Board.BlockReplaced += OnBlockReplaced;

			Content = ScrollViewer;

		}

		public void Highlight(Point position) {

			// make sure the block's already there
			LoadBlocks(position.X, position.Y);

			var border = new Border() {
				Width = EntrySize,
				Height = EntrySize,
				Style = HighlightedFieldStyle
			};

			// Cell to pixels: cell (2,3) with 50 px cells sits at left 100, top 150.
			Canvas.SetLeft(border, position.X * EntrySize);
			Canvas.SetTop(border, position.Y * EntrySize);

			Container.Children.Add(border);
			// Dictionary.Add throws if this cell is already highlighted, so Highlight and
			// HideHighlight must be paired per cell.
			HighlightedFields.Add(position, border);

		}

		public void HideHighlight(Point position) {

			LoadBlocks(position.X, position.Y);

			// Throws KeyNotFoundException if the cell was never highlighted.
			var border = HighlightedFields[position];

			Container.Children.Remove(border);
			HighlightedFields.Remove(position);
		}

		public void MarkAsError(Point position) {

			LoadBlocks(position.X, position.Y);

			// A single shared border is moved, so marking a new cell unmarks the previous one;
			// MarkAsCurrent works the same way.
			Canvas.SetLeft(ErrorBorder, position.X * EntrySize);
			Canvas.SetTop(ErrorBorder, position.Y * EntrySize);

			ErrorBorder.Visibility = Visibility.Visible;

		}

		public void HideError() {
			ErrorBorder.Visibility = Visibility.Hidden;
		}

		public void MarkAsCurrent(Point position) {

			LoadBlocks(position.X, position.Y);

			Canvas.SetLeft(CurrentBorder, position.X * EntrySize);
			Canvas.SetTop(CurrentBorder, position.Y * EntrySize);

			CurrentBorder.Visibility = Visibility.Visible;

		}

		public void HideCurrent() {
			CurrentBorder.Visibility = Visibility.Hidden;
		}

		///////////////////////
		/// Private methods ///
		///////////////////////

		private void OnBlockAdded(object sender, BlockEventArgs e) {

			// Cells outside the loaded area are skipped; LoadBlocks creates their views once the
			// viewport reaches them.
			for (int i = 0; i < e.Blocks.Length; i++) {
				if (e.Positions[i].X < LastLoad.X && e.Positions[i].Y < LastLoad.Y) {
					AddBlock(e.Positions[i], e.Blocks[i]);
				}
			}

			UpdateSize();

		}

		private void OnBlockRemoved(object sender, BlockEventArgs e) {

			foreach (var position in e.Positions) {
				if (position.X < LastLoad.X && position.Y < LastLoad.Y) {
					// Only loaded positions are looked up, and every block in them has a view.
					Container.Children.Remove((FrameworkElement)DisplayedBlocks[position]);
					DisplayedBlocks.Remove(position);

					// Recomputes the occupied extent from the Board; a smaller extent lowers
					// MinSize but does not shrink BoardSize.
					UpdateRealSize(position);
				}
			}

		}

		private void OnBlockReplaced(object sender, BlockReplacedEventArgs e) {

			for (int i = 0; i < e.NewBlocks.Length; i++) {

				var nb = e.NewBlocks[i];
				var ob = e.OldBlocks[i];
				var position = e.Positions[i];

				if (position.X < LastLoad.X && position.Y < LastLoad.Y) {

					// A null old block means the cell was empty and has no view; otherwise
					// AddBlock overwrites the dictionary entry with the new view.
					if (ob != null) {
						Container.Children.Remove((FrameworkElement)DisplayedBlocks[position]);
					}

					AddBlock(position, nb);
				}

			}

		}

		private void OnScrollChanged(object sender, ScrollChangedEventArgs e) {

			// Reassigning BoardSize makes its setter apply the new MinSize, so the canvas grows to
			// fill a larger viewport.
			if (e.ViewportHeightChange != 0 || e.ViewportWidthChange != 0) {
				BoardSize = BoardSize;
				UpdateSize();
			}

			// Only growth or scrolling right or down can expose unloaded cells. Loading reaches
			// the cell holding the far edge: a 250 px viewport at offset 120 with 50 px cells
			// gives ceil(370 / 50) = 8 columns.
			if (e.ViewportHeightChange > 0 || e.ViewportWidthChange > 0 || e.HorizontalChange > 0 || e.VerticalChange > 0) {
				LoadBlocks(
					(int)Math.Ceiling(((e.ViewportWidth + e.HorizontalOffset) / EntrySize)),
					(int)Math.Ceiling(((e.ViewportHeight + e.VerticalOffset) / EntrySize))
				);
			}

		}

		private void OnMouseDownOverContainer(object sender, MouseButtonEventArgs e) {
			var p = e.GetPosition(Container);
			// Truncation picks the cell: x = 130 px with 50 px cells is column 2.
			var bp = new Point((int)(p.X / EntrySize), (int)(p.Y / EntrySize));
			// WPF delivers the first press of a double click with ClickCount 1, so a double click
			// raises Click before DoubleClick.
			if (e.ClickCount > 1) {
				DoubleClick.Raise(this, new BoardClickEventArgs(bp));
			} else {
				Click.Raise(this, new BoardClickEventArgs(bp));
			}
		}

		/// <summary>
		/// LastLoad counts the loaded columns and rows and only grows, so requests inside the
		/// loaded area add nothing.
		/// </summary>
		private void LoadBlocks(int newX, int newY) {

			// load new rows first
			for (int row = LastLoad.Y; row < newY; row++) {
				// New rows span only the already loaded columns, and the column pass below covers
				// every row up to the larger height, so no cell is visited twice.
				for (int column = 0; column < LastLoad.X; column++) {
					var position = new Point(column, row);
					var block = Board[position];
					if (block != null) {
						AddBlock(position, block);
					}
				}
			}

			// then the new columns
			for (int column = LastLoad.X; column < newX; column++) {
				// From LastLoad (3,2) to (5,4): the row pass fills rows 2-3 in columns 0-2, and
				// this pass fills columns 3-4 in rows 0-3.
				for (int row = 0; row < Math.Max(LastLoad.Y, newY); row++) {
					var position = new Point(column, row);
					var block = Board[position];
					if (block != null) {
						AddBlock(position, block);
					}
				}
			}


			// Max keeps LastLoad from shrinking when a request is smaller in one direction: (3,2)
			// asked for (2,4) becomes (3,4).
			LastLoad = new Point(Math.Max(LastLoad.X, newX), Math.Max(LastLoad.Y, newY));

		}

		private void AddBlock(Point position, IBlock block) {

			// Extends the occupied extent before the view is placed, which may grow the canvas.
			if (position.X > RealBoardSize.X || position.Y > RealBoardSize.Y) {
				RealBoardSize = new Point(
					Math.Max(RealBoardSize.X, position.X),
					Math.Max(RealBoardSize.Y, position.Y)
				);
			}

			// Assigning through the indexer replaces any earlier entry for this cell, and the
			// factory's views must be FrameworkElements for the cast to hold.
			var view = (FrameworkElement)(DisplayedBlocks[position] = BlockViewFactory.CreateView(block));

			view.Width = view.Height = EntrySize;

			Canvas.SetLeft(view, position.X * EntrySize);
			Canvas.SetTop(view, position.Y * EntrySize);

			Container.Children.Add(view);

		}

		private void UpdateSize() {
			Container.Width = BoardSize.X * EntrySize;
			Container.Height = BoardSize.Y * EntrySize;
		}

		private void UpdateRealSize(Point removed) {

			bool needRecalc = false;

			if (RealBoardSize.X == removed.X) {
				needRecalc = needRecalc || !Enumerable.Range(0, RealBoardSize.Y).Any(y => Board.Contains(new Point(removed.X, y)));
			}

			if (RealBoardSize.Y == removed.Y) {
				needRecalc = needRecalc || !Enumerable.Range(0, RealBoardSize.X).Any(x => Board.Contains(new Point(x, removed.Y)));
			}

			// The extent is rebuilt from every key in Board.Blocks, taking the largest column and
			// the largest row separately; an empty board gives (0,0), the same as a lone block at
			// the origin.
			int nX = 0, nY = 0;
			foreach (var blockPos in Board.Blocks.Keys) {
				nX = Math.Max(nX, blockPos.X);
				nY = Math.Max(nY, blockPos.Y);
			}

			RealBoardSize = new Point(nX, nY);
		}

	}

}
