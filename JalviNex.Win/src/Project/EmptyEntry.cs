/*
 * Stands for a selectable empty board cell: changing IsSelected adds or removes that cell's
 * highlight on the associated BoardDisplay, and equality and hashing depend only on the position.
 */
using System;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Project
{

	public sealed class EmptyEntry : ISelectable, IEquatable<EmptyEntry>
	{
		public Point Position { get { return _Position; } }
		public bool IsSelected {
			get { return _IsSelected; }
			set {
				// Only real changes reach the display, keeping Highlight and HideHighlight paired,
				// since highlighting the same cell twice throws.
				if (value != _IsSelected) {
					_IsSelected = value;
					if (_IsSelected) {
						AssociatedDisplay.Highlight(Position);
					} else {
						AssociatedDisplay.HideHighlight(Position);
					}
				}
			}
		}

		private readonly Point _Position = Point.Invalid;
		private readonly BoardDisplay AssociatedDisplay;
		private bool _IsSelected;

		public EmptyEntry(Point position, BoardDisplay associatedDisplay) {

			_Position = position;
			AssociatedDisplay = associatedDisplay;

		}

		public override int GetHashCode() {
			return Position.GetHashCode();
		}

		public override bool Equals(object obj) {
			return obj is EmptyEntry && Equals((EmptyEntry)obj);
		}

		public bool Equals(EmptyEntry other) {
			return other != null && other.Position == this.Position;
		}
	}

}
