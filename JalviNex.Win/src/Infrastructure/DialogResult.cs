namespace JalviNex.Win.Infrastructure
{
    /// <summary>
    /// How a dialog was closed: by one of its buttons, or by the dialog manager when another dialog
    /// took its place.
    /// </summary>
    public enum DialogResult
    {
        Yes,
        No,
        Cancel,
        ForciblyClosed
    }
}
