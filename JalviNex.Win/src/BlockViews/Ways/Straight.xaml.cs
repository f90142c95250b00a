/*
 * Draws the tile for straight path pieces and the crossing, picking lines through the centre by
 * block type.
 */
using JalviNex.Core;
using JalviNex.Core.Blocks.Ways;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace JalviNex.Win.BlockViews.Ways
{
    /// <summary>
    /// Interaction logic for Straight.xaml
    /// </summary>
    [BlockView(typeof(Horizontal), typeof(Vertical), typeof(Cross))]
    public partial class Straight : BaseBlockView
    {
        /// <summary>
        /// Lines span the full 0 to 50 range from edge to edge. CrossData uses two M commands, so
        /// both lines form separate figures in one geometry.
        /// </summary>
        const string HorizontalData = "M0,25 H50";
        const string VerticalData = "M25,0 V50";
        const string CrossData = "M0,25 H50 M25,0 V50";

        public Straight()
        {
            InitializeComponent();
        }

        protected override void AdjustBlock()
        {
            string pathData = null;
            // Any type other than Horizontal or Vertical, including null, draws the cross.
            if (BlockType == typeof(Horizontal))
                pathData = HorizontalData;
            else if (BlockType == typeof(Vertical))
                pathData = VerticalData;
            else
                pathData = CrossData;

            BlockPath.Data = Geometry.Parse(pathData);
        }
    }
}
