/*
 * Declares the tile for function definition blocks, relying entirely on the base view with no
 * per-type adjustment.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.BlockViews.Functions
{
    /// <summary>
    /// Interaction logic for Definition.xaml
    /// </summary>
    [BlockView(typeof(FunctionDefinition))]
    public partial class Definition : BaseBlockView
    {
        public Definition()
        {
            InitializeComponent();
        }
    }
}
