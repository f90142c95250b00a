/*
 * Declares the tile for function call blocks; it keeps the base's empty AdjustBlock hook
 * unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.BlockViews.Functions
{
    /// <summary>
    /// Interaction logic for Call.xaml
    /// </summary>
    [BlockView(typeof(FunctionCall))]
    public partial class Call : BaseBlockView
    {
        public Call()
        {
            InitializeComponent();
        }
    }
}
