using System.Threading.Tasks;

namespace JalviNex.Win.Infrastructure
{
    /// <summary>
    /// Shows one dialog at a time over the main window.
    /// </summary>
    public interface IDialogManager
    {
        Task<DialogResult> Show(IDialog dialog);

        /// <summary>
        /// Shows a dialog of type T created by the container, given out before it closes.
        /// </summary>
        Task<DialogResult> Show<T>(out T dialog) where T : IDialog;
    }
}
