/*
 * Edits the two operand expressions and the result variable of the four binary arithmetic blocks.
 * Prepare copies the block's fields into the input boxes, and the user's Yes or Cancel completes
 * the dialog's result. Save then copies the three string properties back onto the block. The Yes
 * button is enabled only while no input reports a validation error.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core;
using JalviNex.Core.Blocks.Basic;
using FLib.UI.Data.Validators;
using System.Windows.Media.Animation;
using MahApps.Metro.Controls;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Dialogs.Configs
{
    /// <summary>
    /// Interaction logic for BinaryMathBlockConfig.xaml
    /// </summary>
    [BlockConfig(
        typeof(Add), typeof(Subtract), typeof(Multiply), typeof(Divide)
        )]
    public partial class BinaryMathBlockConfig : BaseDialog, IBlockConfig
    {
        #region Properties

        public string LeftExpression { get; set; }

        public string RightExpression { get; set; }

        public string StoreVariable { get; set; }

        #endregion

        #region Constructor

        public BinaryMathBlockConfig()
        {
            InitializeComponent();
            // This runs after InitializeComponent so that YesButton exists and the starting
            // enabled state matches the inputs' initial validation.
            UpdateButtons(this, null);
        }

        public void Prepare(IBlock block)
        {
            // This is a direct cast, so a block that is not a BaseBinaryMathBlock throws
            // InvalidCastException.
            var binaryMath = (BaseBinaryMathBlock)block;
            LeftExpressionInput.Text = binaryMath.LeftExpression;
            RightExpressionInput.Text = binaryMath.RightExpression;
            StoreVariableInput.Text = binaryMath.StoreVariable;
        }

        public void Save(IBlock block)
        {
            // Save reads the properties, not the input boxes, so the block receives whatever those
            // properties hold when it runs.
            var binaryMath = (BaseBinaryMathBlock)block;
            binaryMath.LeftExpression = LeftExpression;
            binaryMath.RightExpression = RightExpression;
            binaryMath.StoreVariable = StoreVariable;
        }

        #endregion

        #region Event handlers

        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        private void UpdateButtons(object sender, RoutedEventArgs e)
        {
            // Will be called while Dialog is being initialized
            if (YesButton == null)
                return;
            // Any single error disables Yes; for example, one error on StoreVariableInput and none
            // elsewhere gives false.
            YesButton.IsEnabled = FLib.UI.Data.Validators.Validation.GetErrorsCount(LeftExpressionInput) == 0 &&
                FLib.UI.Data.Validators.Validation.GetErrorsCount(RightExpressionInput) == 0 &&
                FLib.UI.Data.Validators.Validation.GetErrorsCount(StoreVariableInput) == 0;
        }

        #endregion
    }
}
