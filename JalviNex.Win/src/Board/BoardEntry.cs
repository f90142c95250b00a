using System;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;


namespace JalviNex.Win.Board
{
    public sealed class BoardEntry : ISelectable, IEquatable<BoardEntry>
    {
        #region Board-specific members

        /// <summary>
        ///     Constructor 
        /// </summary>
        /// <param name="block">
        ///     Block which is to be placed in the board cell at its location.
        /// 
        ///     This class does not make its own clone of @a block, so if you
        ///     have more than one BoardEntry object wrapping the same Block,
        ///     they all reference one object and change with respect to each
        ///     other.
        /// 
        ///     If editting one but preserving the other, you need to make a 
        ///     clone of the block and make a new BoardEntry wrapping it.
        /// </param>

        public BoardEntry(IBlock block, BoardDisplay associatedDisplay)
        {
            _Block = block;
            // Position is copied once from the block's location; later moves of the block do not
            // update it, and hash and equality keep using this value.
            _Position = block.Location.Position;
            AssociatedDisplay = associatedDisplay;
        }

        private readonly IBlock _Block;
        public IBlock Block
        {
            get
            {
                return _Block;
            }
        }

        public Point Position
        {
            get
            {
                return _Position;
            }
        }
        private readonly Point _Position = Point.Invalid;

        private readonly BoardDisplay AssociatedDisplay;

        #endregion


        #region ISelectable Members

        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                // Repeating the current value does nothing, so the display is never asked to
                // highlight or hide the same cell twice.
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
        private bool _IsSelected;

        #endregion

        #region IEquatable Members

        public override Int32 GetHashCode()
        {
            // Both parts are combined because equality needs the same block at the same position,
            // so equal entries hash alike.
            return Position.GetHashCode() ^ Block.GetHashCode();
        }

        public override Boolean Equals(Object obj)
        {
            return obj is BoardEntry && Equals((BoardEntry)obj);
        }

        public Boolean Equals(BoardEntry other)
        {
            // Block is compared by reference, so two entries that wrap distinct but identical
            // blocks are not equal.
            return other != null
                && other.Block == Block
                && other.Position == Position;
        }
        #endregion
    }
}
