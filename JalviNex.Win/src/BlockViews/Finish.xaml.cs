/*
 * Declares the tile for finish blocks, adding nothing to the base view's behaviour on block
 * changes.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.BlockViews
{
    /// <summary>
    /// Interaction logic for Finish.xaml
    /// </summary>
    [BlockView(typeof(JalviNex.Core.Blocks.Finish))]
    public partial class Finish : BaseBlockView
    {
        public Finish()
        {
            InitializeComponent();
        }
    }
}
