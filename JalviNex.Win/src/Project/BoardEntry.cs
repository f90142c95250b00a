/*
 * Wraps a board block and its position as a selectable item. Setting IsSelected turns the
 * display's highlight on or off at that position. Equality and hashing combine the block reference
 * with the position.
 */
using System;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Project
{
    /// <summary>
    /// This class represents a board entry. This also handles selection state of it.
    /// </summary>
    public sealed class BoardEntry : ISelectable, IEquatable<BoardEntry>
    {
        private readonly Core.IBlock _Block;
        public Core.IBlock Block
        {
            get { return _Block; }
        }
        
        private readonly Core.Point _Position = Core.Point.Invalid;
        public Core.Point Position
        {
            get { return _Position; }
        }
        
        private readonly BoardDisplay AssociatedDisplay;

        public BoardEntry(Core.IBlock block, BoardDisplay associatedDisplay)
        {
            _Block = block;
            // The position is read once here and kept; equality and hashing depend on it not
            // changing.
            _Position = block.Location.Position;
            AssociatedDisplay = associatedDisplay;
        }

        private bool _IsSelected = false;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // The display is only called on an actual change, so assigning the current value
                // again does nothing.
                if (value != _IsSelected)
                {
                    _IsSelected = value;

                    if (_IsSelected)
                        AssociatedDisplay.Highlight(Position);
                    else
                        AssociatedDisplay.HideHighlight(Position);
                }
            }
        }

        public override int GetHashCode()
        {
            return Position.GetHashCode() ^ Block.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return (obj is BoardEntry) ? this.Equals((BoardEntry)obj) : false;
        }

        public bool Equals(BoardEntry other)
        {
            // Two separately built entries for the same block instance at the same position
            // compare equal.
            return other != null && other.Block == Block && other.Position == Position;
        }
    }
}
