using System.Threading.Tasks;

namespace JalviNex.Win.Infrastructure
{
    /// <summary>
    /// A dialog shown by the <see cref="IDialogManager"/>.
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Completes with the result once the dialog closes.
        /// </summary>
        Task<DialogResult> WaitForClose();

        /// <summary>
        /// Closes the dialog with <see cref="DialogResult.ForciblyClosed"/> unless it has closed.
        /// </summary>
        void ForceClose();
    }
}
