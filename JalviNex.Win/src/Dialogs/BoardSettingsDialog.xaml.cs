/*
 * Asks for a board name and size. The constructor fills the three text boxes, whose bindings
 * update BoardName, NewWidth and NewHeight. It then adds a MinimalValueValidator, set from
 * minSize, to the width and height bindings. UpdateButtons enables OK only while none of the three
 * boxes reports errors.
 */
using System.Windows;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Localization;
using JalviNex.Win.Utilities;
using Point = JalviNex.Core.Point;

namespace JalviNex.Win.Dialogs
{
    public partial class BoardSettingsDialog : BaseDialog
    {
        public string NewWidth { set; get; }
        public string NewHeight { set; get; }
        public string BoardName { set; get; }

        /// <summary>
        /// Parses the width and height strings on every read; int.Parse throws if either string is
        /// not a whole number, so read this only when the inputs are valid.
        /// </summary>
        public Point NewSize { get { return new Point(int.Parse(NewWidth), int.Parse(NewHeight)); } }

        public BoardSettingsDialog(Point minSize, Point currentSize, string boardName)
        {
            InitializeComponent();
            InputBox.Text = boardName;
            WidthInput.Text = currentSize.X.ToString();
            HeightInput.Text = currentSize.Y.ToString();

            AddValueValidator(WidthInput, minSize.X);
            AddValueValidator(HeightInput, minSize.Y);

            UpdateButtons(this, null);
        }

        private void AddValueValidator(System.Windows.Controls.TextBox element, int minimalValue)
        {
            var validator = new MinimalValueValidator
            {
                MinimalValue = minimalValue,
                Message = Messages.Dialogs_ValueMustBeGreaterThat,
                ValidatesOnTargetUpdated = true
            };
            // Adds the rule to the binding declared in the XAML, so this must run after
            // InitializeComponent has created that binding.
            element.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).ParentBinding.ValidationRules.Add(validator);
        }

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
            if (YesButton != null)
            {
                YesButton.IsEnabled = FLib.UI.Data.Validators.Validation.GetErrorsCount(InputBox) == 0 &&
                                      FLib.UI.Data.Validators.Validation.GetErrorsCount(WidthInput) == 0 &&
                                      FLib.UI.Data.Validators.Validation.GetErrorsCount(HeightInput) == 0;
            }
        }
    }
}
