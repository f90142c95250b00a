/*
 * Declares the tile for script blocks; with no AdjustBlock override, its look ignores the block
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.BlockViews
{
    /// <summary>
    /// Interaction logic for Script.xaml
    /// </summary>
    [BlockView(typeof(JalviNex.Core.Blocks.Script))]
    public partial class Script : BaseBlockView
    {
        public Script()
        {
            InitializeComponent();
        }
    }
}
