/*
 * Shows a wrapped message with a single OK button, which closes the dialog and reports
 * DialogResult.Yes through SetResult.
 */
using System.Windows;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Dialogs
{
    /// <summary>
    /// A simple <see cref="BaseDialog"/> that is used to
    /// show a message to user.
    /// </summary>
    public partial class MessageDialog : BaseDialog
    {
        /// <summary>
        /// Creates a new MessageDialog.
        /// </summary>
        /// <param name="message">The message that should be displayed inside this dialog.</param>
        public MessageDialog(string message)
        {
            InitializeComponent();

            // The message is shown as plain text in a wrapping TextBlock.
            Message.Text = message;
        }

        /// <summary>
        /// Called when the user closes this dialog.
        /// </summary>
        private void CloseDialog(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes); // The message dialogs have only one button which is Yes
        }
    }
}
