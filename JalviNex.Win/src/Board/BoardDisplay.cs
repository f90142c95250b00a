/*
 * Draws a board as a canvas of fixed-size square cells inside a scroll viewer and creates block
 * views lazily as the viewport grows or scrolls right and down. LastLoad marks the loaded column
 * and row counts. RealBoardSize tracks the largest occupied cell index, and BoardSize is the drawn
 * cell count, kept at least as large as both the viewport and the occupied area. Board events
 * update only views inside the loaded region, and views beyond it are created later by LoadBlocks.
 * Mouse presses are turned into cell coordinates and raised as Click or DoubleClick.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;
using FLib;

namespace JalviNex.Win.Board {
	using Style = System.Windows.Style;
	using Point = JalviNex.Core.Point;
	public sealed class BoardDisplay : ContentControl {
		/// <summary>
		/// Looked up once when the type initializes, so Application.Current must already hold these
		/// resources.
		/// </summary>
		private static readonly Brush ContainerBackground = (Brush)Application.Current.Resources["EntryContainerBackground"];
		private static readonly Style HighlightedFieldStyle = (Style)Application.Current.Resources["HighlightedFieldStyle"];
		private static readonly Style ErrorFieldStyle = (Style)Application.Current.Resources["ErrorFieldStyle"];
		private static readonly Style CurrentFieldStyle = (Style)Application.Current.Resources["CurrentFieldStyle"];
		private static readonly int EntrySize = (int)(double)Application.Current.Resources["DefaultEntrySize"];

		#region Values
		/// <summary>
		/// Cells needed to fill the viewport, but never fewer than the occupied cells plus one. For
		/// example, a 250-wide viewport with 50-pixel cells gives 5, and RealBoardSize.X of 7 gives
		/// 8, so X is 8.
		/// </summary>
		public Point MinSize {
			get { return new Point(Math.Max((int)Math.Ceiling(ScrollViewer.ViewportWidth / EntrySize), RealBoardSize.X + 1), Math.Max((int)Math.Ceiling(ScrollViewer.ViewportHeight / EntrySize), RealBoardSize.Y + 1)); }
		}
		public Point BoardSize {
			get { return _BoardSize; }
			set {
				// Clamped up to MinSize, so a smaller requested size is silently raised.
				_BoardSize = new Point(Math.Max(value.X, MinSize.X), Math.Max(value.Y, MinSize.Y));
				UpdateSize();
			}
		}
		private Point _BoardSize = new Point();
		private Point LastLoad = new Point();
		/// <summary>
		/// Holds the highest occupied column and row indexes, not counts. Its setter only ever
		/// grows BoardSize, so the drawn board does not shrink when blocks disappear.
		/// </summary>
		private Point RealBoardSize {
			get { return _RealBoardSize; }
			set {
				_RealBoardSize = value;
				BoardSize = new Point(Math.Max(BoardSize.X, value.X + 1), Math.Max(BoardSize.Y, value.Y + 1));
			}
		}
		private Point _RealBoardSize = new Point();
		#endregion

		#region Controls
		private readonly Core.Board Board;
		private readonly IBlockViewFactory BlockViewFactory;
		/// <summary>
		/// Maps each loaded occupied cell to the view currently on the canvas for it.
		/// </summary>
		private readonly Dictionary<Point, IBlockView> DisplayedBlocks = new Dictionary<Point, IBlockView>();
		/// <summary>
		/// A single shared border for each of the error and current marks, so only one cell can
		/// carry each mark at a time and marking moves it.
		/// </summary>
		private readonly Border ErrorBorder;
		private readonly Border CurrentBorder;
		private readonly Dictionary<Point, Border> HighlightedFields = new Dictionary<Point, Border>();
		private readonly ScrollViewer ScrollViewer;
		private readonly Canvas Container;
		#endregion

		#region Events
		public event EventHandler<BoardClickEventArgs> Click;
		public event EventHandler<BoardClickEventArgs> DoubleClick;
		#endregion

		#region Constructors
		public BoardDisplay(Core.Board board, IBlockViewFactory bvFactory) {
			this.Focusable = false;
			this.HorizontalAlignment = HorizontalAlignment.Stretch;
			this.VerticalAlignment = VerticalAlignment.Stretch;
			Container = new Canvas {
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Top,
				Background = ContainerBackground,
				SnapsToDevicePixels = true
			};
			ScrollViewer = new ScrollViewer {
				Content = Container,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
			};
			ErrorBorder = new Border {
				Width = EntrySize,
				Height = EntrySize,
				Visibility = Visibility.Collapsed,
				Style = ErrorFieldStyle
			};
			CurrentBorder = new Border {
				Width = EntrySize,
				Height = EntrySize,
				Visibility = Visibility.Collapsed,
				Style = CurrentFieldStyle
			};

			Container.Children.Add(ErrorBorder);
			Container.Children.Add(CurrentBorder);

			Container.MouseDown += OnMouseDownOverContainer;
			ScrollViewer.ScrollChanged += OnScrollChanged;

			this.Board = board;
			BlockViewFactory = bvFactory;

			// Runs after Board is assigned because it reads Board.Blocks. It sets RealBoardSize
			// from the existing blocks, which in turn sizes the canvas through BoardSize.
			UpdateRealSize(new Point(0, 0));

			Board.BlockAdded += OnBlockAdded;
			Board.BlockRemoved += OnBlockRemoved;
			Board.BlockReplaced += OnBlockReplaced;

			Content = ScrollViewer;
		}
		#endregion

		public void Highlight(Point position) {
			// Loading before the border is added puts any views created here earlier in the canvas
			// children, so they are drawn under the border.
			LoadBlocks(position.X, position.Y);

			var border = new Border {
				Width = EntrySize,
				Height = EntrySize,
				Style = HighlightedFieldStyle
			};
			Canvas.SetLeft(border, position.X * EntrySize);
			Canvas.SetTop(border, position.Y * EntrySize);
			Container.Children.Add(border);
			// Dictionary.Add throws if this position is already highlighted.
			HighlightedFields.Add(position, border);
		}
		public void HideHighlight(Point position) {
			LoadBlocks(position.X, position.Y);

			// The indexer throws if the position was never highlighted.
			var border = HighlightedFields[position];
			Container.Children.Remove(border);
			HighlightedFields.Remove(position);
		}

		public void MarkAsError(Point position) {
			LoadBlocks(position.X, position.Y);

			Canvas.SetLeft(ErrorBorder, position.X * EntrySize);
			Canvas.SetTop(ErrorBorder, position.Y * EntrySize);
			ErrorBorder.Visibility = Visibility.Visible;
		}
		public void HideError() {
			ErrorBorder.Visibility = Visibility.Collapsed;
		}

		public void MarkAsCurrent(Point position) {
			LoadBlocks(position.X, position.Y);

			Canvas.SetLeft(CurrentBorder, position.X * EntrySize);
			Canvas.SetTop(CurrentBorder, position.Y * EntrySize);
			CurrentBorder.Visibility = Visibility.Visible;
		}
		public void HideCurrent() {
			CurrentBorder.Visibility = Visibility.Collapsed;
		}

		#region Event Handling
		void OnBlockAdded(object sender, BlockEventArgs e) {
			for(int i = 0; i < e.Blocks.Length; ++i) {
				// Blocks outside the loaded region get no view now; LoadBlocks creates them when
				// the viewport reaches them.
				if(e.Positions[i].X < LastLoad.X && e.Positions[i].Y < LastLoad.Y) {
					AddBlock(e.Positions[i], e.Blocks[i]);
				}
			}
			UpdateSize();
		}
		void OnBlockRemoved(object sender, BlockEventArgs e) {
			foreach(var position in e.Positions) {
				if(position.X < LastLoad.X && position.Y < LastLoad.Y) {
					// Every removed position inside the loaded region has a displayed view.
					Container.Children.Remove((UIElement)DisplayedBlocks[position]);
					DisplayedBlocks.Remove(position);

					UpdateRealSize(position);
				}
			}
		}
		/// <summary>
		/// The index i pairs the old block, new block and position across the three arrays.
		/// </summary>
		void OnBlockReplaced(object sender, BlockReplacedEventArgs e) {
			for(int i = 0; i < e.NewBlocks.Length; ++i) {
				var newBlock = e.NewBlocks[i];
				var oldBlock = e.OldBlocks[i];
				var position = e.Positions[i];
				if(position.X < LastLoad.X && position.Y < LastLoad.Y) {
					if(oldBlock != null) {
						Container.Children.Remove((UIElement)DisplayedBlocks[position]);
					}
					// AddBlock overwrites the DisplayedBlocks entry, so the old view's mapping
					// needs no separate removal.
					AddBlock(position, newBlock);
				}
			}
		}

		private void OnScrollChanged(object sender, ScrollChangedEventArgs e) {
			if(e.ViewportHeightChange != 0 || e.ViewportWidthChange != 0) {
				// Reassigning re-applies the MinSize clamp against the new viewport size.
				BoardSize = BoardSize;
				UpdateSize();
			}

			if(e.ViewportHeightChange > 0 || e.ViewportWidthChange > 0 || e.HorizontalChange > 0 || e.VerticalChange > 0) {
				// Counts the cells reached by the viewport's far edge. For example, a 300-wide
				// viewport at horizontal offset 120 with 50-pixel cells gives ceiling(420 / 50) =
				// 9 columns.
				LoadBlocks((int)Math.Ceiling((e.ViewportWidth + e.HorizontalOffset) / EntrySize), (int)Math.Ceiling((e.ViewportHeight + e.VerticalOffset) / EntrySize));
			}
		}
		private void OnMouseDownOverContainer(object sender, MouseButtonEventArgs e) {
			var position = e.GetPosition(Container);
			// Integer truncation floors the non-negative canvas coordinates to the cell index.
			var boardPosition = new Point((int)(position.X / EntrySize), (int)(position.Y / EntrySize));
			if(e.ClickCount > 1) {
				DoubleClick.Raise(this, new BoardClickEventArgs(boardPosition));
			} else {
				Click.Raise(this, new BoardClickEventArgs(boardPosition));
			}
		}
		#endregion

		#region Internals
		/// <summary>
		/// The first loop fills new rows under the already loaded columns. The second loop fills
		/// every row of the new columns. Together they cover the newly reached area once. With
		/// LastLoad (3,2) and a request for (5,4), the first loop loads rows 2 and 3 for columns 0
		/// to 2, and the second loop loads columns 3 and 4 for rows 0 to 3.
		/// </summary>
		private void LoadBlocks(int newX, int newY) {
			for(int y = LastLoad.Y; y < newY; ++y) {
				for(int x = 0; x < LastLoad.X; ++x) {
					var pos = new Point(x, y);
					var block = Board[pos];
					if(block != null) {
						AddBlock(pos, block);
					}
				}
			}

			for(int x = LastLoad.X; x < newX; ++x) {
				for(int y = 0; y < Math.Max(LastLoad.Y, newY); ++y) {
					var pos = new Point(x, y);
					var block = Board[pos];
					if(block != null) {
						AddBlock(pos, block);
					}
				}
			}

			// LastLoad counts the loaded columns and rows and never shrinks, so views that have
			// been created are kept.
			LastLoad = new Point(Math.Max(LastLoad.X, newX), Math.Max(LastLoad.Y, newY));
		}
		private void AddBlock(Point position, IBlock block) {
			// Grows RealBoardSize only when the position exceeds it, which also enlarges BoardSize
			// and the canvas.
			if(position.X > RealBoardSize.X || position.Y > RealBoardSize.Y) {
				RealBoardSize = new Point(Math.Max(RealBoardSize.X, position.X), Math.Max(RealBoardSize.Y, position.Y));
			}

			var view = BlockViewFactory.CreateView(block);
			DisplayedBlocks[position] = view;
			// The factory's views must be FrameworkElements, or this cast throws.
			var fe = (FrameworkElement)view;
			fe.Width = fe.Height = EntrySize;
			Canvas.SetLeft(fe, position.X * EntrySize);
			Canvas.SetTop(fe, position.Y * EntrySize);
			Container.Children.Add(fe);
		}
		private void UpdateSize() {
			Container.Width = BoardSize.X * EntrySize;
			Container.Height = BoardSize.Y * EntrySize;
		}
		private void UpdateRealSize(Point removed) {
			var update = false;
			// Recomputes the occupied extent from every block key. On an empty board both maxima
			// stay 0.
			if(RealBoardSize.X == removed.X) {
				update = update || !Enumerable.Range(0, RealBoardSize.Y).Any(y => Board.Contains(new Point(removed.X, y)));
			}
			if(RealBoardSize.Y == removed.Y) {
				update = update || !Enumerable.Range(0, RealBoardSize.X).Any(x => Board.Contains(new Point(x, removed.Y)));
			}

			int maxX = 0, maxY = 0;
			foreach(var p in Board.Blocks.Keys) {
				maxX = Math.Max(maxX, p.X);
				maxY = Math.Max(maxY, p.Y);
			}
			RealBoardSize = new Point(maxX, maxY);
		}
		#endregion
	}
}
