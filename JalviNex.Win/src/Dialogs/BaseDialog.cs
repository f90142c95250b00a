/*
 * Provides the shared base for the dialogs. Each instance holds one task that completes with the
 * dialog's result. Callers await it through WaitForClose, and subclasses complete it via SetResult
 * or ForceClose.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JalviNex.Win.Infrastructure;
using System.Threading.Tasks;

namespace JalviNex.Win.Dialogs
{
    /// <summary>
    /// Serves as a base class for all of the custom dialogs.
    /// </summary>
    public abstract class BaseDialog : ContentControl, IDialog
    {
        /// <summary>
        /// Sets the default style key to BaseDialog for every subclass that does not override it,
        /// so all dialogs look up one shared style in the application resources.
        /// </summary>
        static BaseDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseDialog),
                new FrameworkPropertyMetadata(typeof(BaseDialog)));
        }

        readonly TaskCompletionSource<DialogResult> TaskCompletion
            = new TaskCompletionSource<DialogResult>();

        protected BaseDialog()
        {
            Style = Application.Current.Resources[DefaultStyleKey] as Style;
            // Bindings in subclass markup resolve against the dialog's own properties.
            DataContext = this;
            Focusable = false;
        }

        public Task<DialogResult> WaitForClose()
        {
            return TaskCompletion.Task;
        }

        public void ForceClose()
        {
            var task = TaskCompletion.Task;
            // A dialog closed forcibly after a normal result keeps that result, because the task
            // completes only once.
            if (task.Status != TaskStatus.RanToCompletion)
                SetResult(DialogResult.ForciblyClosed);
        }

        #region Internal

        protected void SetResult(DialogResult result)
        {
            TaskCompletion.SetResult(result);
        }

        #endregion
    }
}
