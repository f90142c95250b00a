/*
 * Asks the user for one line of text, showing a message, a label and an optional watermark. The
 * input box is two-way bound to EnteredText, so the entered value can be read back after the
 * dialog closes. By default the binding's validation rules stay in force and keep OK disabled
 * while they report errors. With allowEmpty, those rules are cleared so any text, including empty,
 * is accepted.
 */
using System;
using System.Windows;
using JalviNex.Win.Infrastructure;
using FLib.UI.Data.Validators;
using MahApps.Metro.Controls;

namespace JalviNex.Win.Dialogs
{
    /// <summary>
    /// A dialog for getting one line of text from the user.
    /// </summary>
    public partial class InputDialog : BaseDialog
    {
        /// <summary>
        /// Entered text.
        /// </summary>
        public string EnteredText { get; set; }

        /// <summary>
        /// Creates a new dialog.
        /// </summary>
        /// <param name="message">The message that should be displayed inside the dialog.</param>
        /// <param name="label">The label that is shown above input box.</param>
        /// <param name="watermark">Watermark to show on empty input box.</param>
        /// <param name="allowEmpty">Determines if input string can be left empty.</param>
        public InputDialog(string message, string label, string watermark = null, bool allowEmpty = false, string text = "")
        {
            InitializeComponent();

            Message.Text = message;
            // Appends a colon only when it is missing, so "Name" becomes "Name:" and "Name:" is
            // left as it is. The label must not be null, since EndsWith is called on it.
            Label.Text = label + (!label.EndsWith(":") ? ":" : "");

            // A null, empty or whitespace-only watermark leaves the box without one.
            if (!string.IsNullOrWhiteSpace(watermark))
            {
                TextboxHelper.SetWatermark(InputBox, watermark);
            }

            // Writing Text goes through the PropertyChanged-triggered binding, so EnteredText
            // starts out equal to the text argument.
            InputBox.Text = text;
            if (allowEmpty)
            {
                // Removes every validation rule on the Text binding, not only an emptiness check,
                // so nothing can disable OK afterwards.
                InputBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).ParentBinding.ValidationRules.Clear();
            }

            // Evaluates the initial text once, because the handler otherwise runs only when the
            // error state changes.
            UpdateButtons(this, null);
        }

        /// <summary>
        /// Called when the user clicks the Yes-button.
        /// </summary>
        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        /// <summary>
        /// Called when user clicks the Cancel-button.
        /// </summary>
        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        /// <summary>
        /// Updates yes-button status.
        /// </summary>
        private void UpdateButtons(object sender, RoutedEventArgs e)
        {
            if (YesButton != null)
                YesButton.IsEnabled = Validation.GetErrorsCount(InputBox) == 0;
        }
    }
}
