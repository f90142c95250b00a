namespace JalviNex.Win.Infrastructure
{
    public enum MenuPlacement
    {
        Left,
        Central,
        Right
    }

    /// <summary>
    /// Places the menu views of view models in the slots of the main window's menu bar.
    /// </summary>
    public interface IMenuManager
    {
        int Slots { get; }

        /// <summary>
        /// Shows the view model's menu view for the custom type (see Bootstrapper's view locator).
        /// </summary>
        void AddMenu(object viewModel, MenuPlacement placement, int slot, string customType = "");

        void RemoveMenu(MenuPlacement placement, int slot);
    }
}
