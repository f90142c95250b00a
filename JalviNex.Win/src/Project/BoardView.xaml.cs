using System.Windows;

namespace JalviNex.Win.Project
{
    /// <summary>
    /// Shows the display of a board. A board's display is one control, shown by a new view each
    /// time its tab is selected, so a view holds it only while the view is in the window.
    /// </summary>
    public partial class BoardView
    {
        public BoardView()
        {
            InitializeComponent();
            Loaded += (s, e) => DisplayHost.Content = (DataContext as BoardViewModel)?.Display;
            Unloaded += (s, e) => DisplayHost.Content = null;
        }
    }
}
