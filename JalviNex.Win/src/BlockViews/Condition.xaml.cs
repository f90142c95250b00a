/*
 * Declares the tile for condition blocks; it keeps the base's empty AdjustBlock, so block changes
 * alter nothing here.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.BlockViews
{
    /// <summary>
    /// Interaction logic for Condition.xaml
    /// </summary>
    [BlockView(typeof(JalviNex.Core.Blocks.Condition))]
    public partial class Condition : BaseBlockView
    {
        public Condition()
        {
            InitializeComponent();
        }
    }
}
