/*
 * Declares the tile for function return blocks; setting its block or type triggers no visual
 * change.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.BlockViews.Functions
{
    /// <summary>
    /// Interaction logic for Return.xaml
    /// </summary>
    [BlockView(typeof(FunctionReturn))]
    public partial class Return : BaseBlockView
    {
        public Return()
        {
            InitializeComponent();
        }
    }
}
