/*
 * Shows one dialog at a time inside DialogContent, collapsing the host whenever no dialog is open.
 * Show force-closes any dialog already present, makes the new one visible and awaits its
 * WaitForClose. Once the dialog closes normally, it hides the host again. Show<T> first gets the
 * dialog from the Ninject resolution root and then uses the same path.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalviNex.Win.Infrastructure;
using Ninject;
using Ninject.Syntax;
using MetroLog;

namespace JalviNex.Win.Shell
{
    public partial class DialogManager : IDialogManager
    {
        private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("Win.DialogManager");

        private readonly IResolutionRoot ResolutionRoot;

        public DialogManager(IResolutionRoot resolutionRoot)
        {
            ResolutionRoot = resolutionRoot;
            InitializeComponent();
            Visibility = Visibility.Collapsed;
        }

        public async Task<DialogResult> Show(IDialog dialog)
        {
            Logger.Info("Showing {0}.", dialog.GetType().FullName);
            // Cleanup current dialog.
            var currentDialog = DialogContent.Content as IDialog;

            // When an earlier Show call's dialog ends as ForciblyClosed, that call skips the
            // cleanup below, so it cannot hide or remove the dialog placed here.
            currentDialog?.ForceClose();
            
            // Spawn new dialog.
            ((FrameworkElement)dialog).Loaded += SetFocusOnContent;
            DialogContent.Content = dialog;
            Visibility = Visibility.Visible;
            
            var res = await dialog.WaitForClose();

            // Add check to prevent access to dialog owned resources.
            if (res != DialogResult.ForciblyClosed)
            {
                Visibility = Visibility.Collapsed;
                DialogContent.Content = null;
            }
            return res;
        }

        public Task<DialogResult> Show<T>(out T dialog)
            where T : IDialog
        {
            // The resolved instance goes back through the out parameter, so the caller can set it
            // up or read it while the returned task is still pending.
            dialog = ResolutionRoot.Get<T>();
            return Show(dialog);
        }

        
        /// <summary>
        /// The handler removes itself on its first run, so keyboard focus moves to DialogContent
        /// only when the dialog first loads, not on any later Loaded event.
        /// </summary>
        void SetFocusOnContent(object sender, System.EventArgs e)
        {
            ((FrameworkElement)sender).Loaded -= SetFocusOnContent;
            Keyboard.Focus(DialogContent);
        }
    }
}
