/*
 * Edits the expression and store-variable fields of the Increment, Decrement, LogicalNegate and
 * Negate blocks through their shared BaseUnaryMathBlock type. Prepare writes the block's values
 * into the text boxes. Their bindings use the window itself as DataContext and push those values
 * into Expression and StoreVariable, which Save copies back into the block. UpdateButtons keeps OK
 * disabled while either box reports validation errors.
 */
using System.Windows;
using JalviNex.Core.Blocks.Basic;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Dialogs.Configs
{
    /// <summary>
    /// Interaction logic for UnaryMathBlockConfig.xaml
    /// </summary>
    [BlockConfig(typeof(Increment), typeof(Decrement), typeof(LogicalNegate), typeof(Negate))]
    public partial class UnaryMathBlockConfig : BaseDialog, IBlockConfig
    {
        public string Expression { set; get; }
        public string StoreVariable { set; get; }

        public void Prepare(Core.IBlock block)
        {
            var unaryMath = (BaseUnaryMathBlock)block;
            ExpressionInput.Text = unaryMath.Expression;
            StoreVariableInput.Text = unaryMath.StoreVariable;
        }

        public void Save(Core.IBlock block)
        {
            var unaryMath = (BaseUnaryMathBlock) block;
            unaryMath.Expression = Expression;
            unaryMath.StoreVariable = StoreVariable;
        }

        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        public UnaryMathBlockConfig()
        {
            InitializeComponent();
            // Sets the OK button's starting state before any HasErrorsChanged event has fired.
            UpdateButtons(this, null);
        }

        private void UpdateButtons(object sender, RoutedEventArgs e)
        {
            // Guards against calls made before the OK button field has been assigned.
            if (YesButton != null)
            {
                YesButton.IsEnabled = FLib.UI.Data.Validators.Validation.GetErrorsCount(ExpressionInput) == 0 &&
                                      FLib.UI.Data.Validators.Validation.GetErrorsCount(StoreVariableInput) == 0;
            }
        }
    }
}
