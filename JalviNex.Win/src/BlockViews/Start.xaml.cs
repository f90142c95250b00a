/*
 * Declares the tile for start blocks; its look stays fixed whichever block or type is assigned.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.BlockViews
{
    /// <summary>
    /// Interaction logic for Start.xaml
    /// </summary>
    [BlockView(typeof(JalviNex.Core.Blocks.Start))]
    public partial class Start : BaseBlockView
    {
        public Start()
        {
            InitializeComponent();
        }
    }
}
