/*
 * Shows a message with up to three answer buttons and reports the clicked one as Yes, No or Cancel
 * through SetResult. The constructor flags collapse unwanted buttons, so they take no space in the
 * button row.
 */
using System.Windows;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Dialogs
{
    /// <summary>
    /// Interaction logic for AskMessageDialog.xaml
    /// </summary>
    public partial class AskMessageDialog : BaseDialog
    {
        /// <summary>
        /// All three buttons show by default; for example, passing noButton as false gives a
        /// Yes/Cancel question.
        /// </summary>
        public AskMessageDialog(string message, bool yesButton = true, bool noButton = true, bool cancelButton = true)
        {
            InitializeComponent();
            Message.Text = message;
            YesButton.Visibility = yesButton ? Visibility.Visible : Visibility.Collapsed;
            NoButton.Visibility = noButton ? Visibility.Visible : Visibility.Collapsed;
            CancelButton.Visibility = cancelButton ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        private void SetNo(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.No);
        }

        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }
    }
}
