/*
 * Edits a FunctionCall block's name, return variable and list of parameter strings. Prepare fills
 * the two text boxes, whose bindings feed FunctionName and ReturnVariable. It also wraps each
 * parameter in an EditableEntry inside Parameters, which the ItemsControl shows as one text box
 * per row with a remove button. Save writes these back and keeps every entry in list order, empty
 * ones included. UpdateButtons checks only the name and return-variable boxes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using JalviNex.Core.Blocks;
using JalviNex.Win.Infrastructure;
using FLib;

namespace JalviNex.Win.Dialogs.Configs
{
    /// <summary>
    /// Holds one parameter string in a settable property so that a row's text box can bind to it
    /// and change it.
    /// </summary>
    public class EditableEntry
    {
        public string Content { get; set; }

        public EditableEntry(string cnt = "")
        {
            // A null argument becomes an empty string, so Content is never null after
            // construction.
            Content = cnt ?? string.Empty;
        }
    }

    /// <summary>
    /// Interaction logic for FunctionCallConfig.xaml
    /// </summary>
    [BlockConfig(typeof(FunctionCall))]
    public partial class FunctionCallConfig : BaseDialog, IBlockConfig
    {
        public string FunctionName { set; get; }
        public string ReturnVariable { set; get; }

        private readonly ObservableCollection<EditableEntry> _Parameters = new ObservableCollection<EditableEntry>();
        public ObservableCollection<EditableEntry> Parameters
        {
            get
            {
                return _Parameters;
            }
        }

        public void Prepare(Core.IBlock block)
        {
            var fb = (FunctionCall)block;
            FunctionNameInput.Text = fb.Name;
            ReturnVariableInput.Text = fb.ReturnVariable;
            // Entries are appended to whatever Parameters already holds; on a new dialog the list
            // starts empty.
            fb.Parameters.ForEach(p => Parameters.Add(new EditableEntry(p)));
        }

        public void Save(Core.IBlock block)
        {
            var fb = (FunctionCall)block;
            fb.Name = FunctionName;
            fb.ReturnVariable = ReturnVariable;
            fb.Parameters = Parameters.Select(p => p.Content).ToArray();
        }

        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        public FunctionCallConfig()
        {
            InitializeComponent();
            UpdateButtons(this, null);
        }

        private void UpdateButtons(object sender, RoutedEventArgs e)
        {
            if (YesButton != null)
            {
                YesButton.IsEnabled = FLib.UI.Data.Validators.Validation.GetErrorsCount(FunctionNameInput) == 0 &&
                                      FLib.UI.Data.Validators.Validation.GetErrorsCount(ReturnVariableInput) == 0;
            }
        }

        private void AddEmptyParameter(object sender, RoutedEventArgs e)
        {
            Parameters.Add(new EditableEntry(string.Empty));
        }

        private void RemoveParameter(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is the EditableEntry of its own template row, so
            // that row's entry is the one removed.
            Parameters.Remove((EditableEntry) ((FrameworkElement) sender).DataContext);
        }
    }
}
