/*
 * Draws the tile for combined path pieces, placing a single arrow toward one edge, chosen by which
 * of the four block types is set.
 */
using JalviNex.Core;
using JalviNex.Core.Blocks.Ways;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace JalviNex.Win.BlockViews.Ways
{
    /// <summary>
    /// Interaction logic for Combined.xaml
    /// </summary>
    [BlockView(
        typeof(CombinedAllToTop), typeof(CombinedAllToRight),
        typeof(CombinedAllToBottom), typeof(CombinedAllToLeft))]
    public partial class Combined : BaseBlockView
    {
        /// <summary>
        /// Each string is a closed triangle in path markup whose tip lies nearest its edge, for
        /// example a tip at (25,5) with its base at y=15 for the top arrow. Coordinates span 0 to
        /// 50.
        /// </summary>
        const string TopArrowData = "M25,5 L30,15 L20,15 Z";
        const string RightArrowData = "M45,25 L35,20 L35,30 Z";
        const string BottomArrowData = "M25,45 L30,35 L20,35 Z";
        const string LeftArrowData = "M5,25 L15,20 L15,30 Z";

        public Combined()
        {
            InitializeComponent();
        }

        protected override void AdjustBlock()
        {
            string arrowData = null;
            // Any other type, including null, falls through to the left arrow, so Arrow.Data is
            // always assigned.
            if (BlockType == typeof(CombinedAllToTop))
                arrowData = TopArrowData;
            else if (BlockType == typeof(CombinedAllToRight))
                arrowData = RightArrowData;
            else if (BlockType == typeof(CombinedAllToBottom))
                arrowData = BottomArrowData;
            else
                arrowData = LeftArrowData;

            Arrow.Data = Geometry.Parse(arrowData);
        }
    }
}
