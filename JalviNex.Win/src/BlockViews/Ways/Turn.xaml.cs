/*
 * Draws the tile for corner path pieces, joining two edge midpoints with a right-angled line
 * chosen by the block type.
 */
using JalviNex.Core;
using JalviNex.Core.Blocks.Ways;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace JalviNex.Win.BlockViews.Ways
{
    /// <summary>
    /// Interaction logic for Turn.xaml
    /// </summary>
    [BlockView(
        typeof(TopLeftTurn), typeof(TopRightTurn),
        typeof(BottomLeftTurn), typeof(BottomRightTurn))]
    public partial class Turn : BaseBlockView
    {
        /// <summary>
        /// Each path runs from one edge midpoint through the centre (25,25) and out through another
        /// edge. For example, TopLeftData goes from the left edge (0,25) to the centre, then up to
        /// (25,0).
        /// </summary>
        const string TopLeftData = "M0,25 H25 V0";
        const string TopRightData = "M25,0 V25 H50";
        const string BottomLeftData = "M0,25 H25 V50";
        const string BottomRightData = "M25,50 V25 H50";

        public Turn()
        {
            InitializeComponent();
        }

        protected override void AdjustBlock()
        {
            string pathData = null;
            // Unlisted types, including null, get the bottom-right corner.
            if (BlockType == typeof(TopLeftTurn))
                pathData = TopLeftData;
            else if (BlockType == typeof(TopRightTurn))
                pathData = TopRightData;
            else if (BlockType == typeof(BottomLeftTurn))
                pathData = BottomLeftData;
            else
                pathData = BottomRightData;

            TurnPath.Data = Geometry.Parse(pathData);
        }
    }
}
