/*
 * Shows a progress dialog for the length of a using block. Wait shows the dialog through the
 * dialog manager and returns a handle whose Dispose closes it by setting a Yes result.
 */
using System;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Dialogs
{
    /// <summary>
    /// Interaction logic for WaitDialog.xaml
    /// </summary>
    public partial class WaitDialog : BaseDialog
    {
        public WaitDialog()
        {
            InitializeComponent();
        }

        public void Close()
        {
            SetResult(DialogResult.Yes);
        }
        public static IDisposable Wait(IDialogManager mgr)
        {
            var dialog = new WaitDialog();
            mgr.Show(dialog);

            return new CloseWaitDialog { Dialog = dialog };
        }
        private sealed class CloseWaitDialog : IDisposable
        {
            /// <summary>
            /// The dialog that Dispose closes; Wait sets it.
            /// </summary>
            public WaitDialog Dialog;
            public void Dispose()
            {
                Dialog.Close();
            }
        }

    }
}
