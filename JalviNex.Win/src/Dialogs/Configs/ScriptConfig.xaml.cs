/*
 * Edits the code text of a Script block. Prepare copies the block's Code into the multiline text
 * box, and Save copies the box's text back, so the block changes only when Save is called.
 */
using System.Windows;
using JalviNex.Core.Blocks;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Dialogs.Configs
{
    /// <summary>
    /// Interaction logic for ScriptConfig.xaml
    /// </summary>
    [BlockConfig(typeof(Script))]
    public partial class ScriptConfig : BaseDialog, IBlockConfig
    {
        public void Prepare(Core.IBlock block)
        {
            var script = (Script)block;
            CodeInput.Text = script.Code;
        }

        public void Save(Core.IBlock block)
        {
            var script = (Script)block;
            script.Code = CodeInput.Text;
        }

        /// <summary>
        /// OK and Cancel only record a dialog result through SetResult; neither of them touches the
        /// block.
        /// </summary>
        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        public ScriptConfig()
        {
            InitializeComponent();
        }
    }
}
