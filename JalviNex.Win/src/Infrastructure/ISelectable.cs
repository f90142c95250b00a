namespace JalviNex.Win.Infrastructure
{
    /// <summary>
    /// Something the <see cref="SelectionManager"/> can select.
    /// </summary>
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
