/*
 * Edits a FunctionDefinition block's name and parameter names. Prepare puts the name into
 * InputBox, whose binding updates FunctionName, and wraps each parameter in an EditableEntry in
 * Parameters. Rows are added only by the plus button. Save drops blank or whitespace-only entries
 * and keeps the rest in order, so clearing a row's text removes that parameter from the block.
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
    /// Interaction logic for FunctionDefinitionConfig.xaml
    /// </summary>
    [BlockConfig(typeof(FunctionDefinition))]
    public partial class FunctionDefinitionConfig : BaseDialog, IBlockConfig
    {
        public string FunctionName { set; get; }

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
            var fb = (FunctionDefinition)block;
            InputBox.Text = fb.Name;
            fb.Parameters.ForEach(p => Parameters.Add(new EditableEntry(p)));
        }

        public void Save(Core.IBlock block)
        {
            var fb = (FunctionDefinition)block;
            fb.Name = FunctionName;
            fb.Parameters = Parameters.Where(p => !string.IsNullOrWhiteSpace(p.Content)).Select(p => p.Content).ToArray();
        }

        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        public FunctionDefinitionConfig()
        {
            InitializeComponent();
            UpdateButtons(this, null);
        }

        private void UpdateButtons(object sender, RoutedEventArgs e)
        {
            if (YesButton != null)
            {
                // OK needs the name box to be free of errors, and each parameter must either be
                // blank, since blanks are dropped on Save, or match Core.Variable.ValidNameRegex;
                // for example, a single empty row still allows OK.
                YesButton.IsEnabled = FLib.UI.Data.Validators.Validation.GetErrorsCount(InputBox) == 0
                    && Parameters.All(p=>string.IsNullOrWhiteSpace(p.Content) || Core.Variable.ValidNameRegex.IsMatch(p.Content));
            }
        }
        private void AddEmptyParameter(object sender, RoutedEventArgs e)
        {
            // A new row starts empty, so it passes the OK check until text is typed into it.
            Parameters.Add(new EditableEntry(string.Empty));
        }
    }
}
