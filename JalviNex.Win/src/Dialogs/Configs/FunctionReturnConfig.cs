/*
 * Edits a FunctionReturn block's return expression using the single text box that
 * SinglePropertyConfig provides. Prepare and Save copy ReturnExpression between the block and
 * InputBox.Text.
 */
using JalviNex.Core.Blocks;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Localization;

namespace JalviNex.Win.Dialogs.Configs
{
    [BlockConfig(typeof(FunctionReturn))]
    public sealed class FunctionReturnConfig : SinglePropertyConfig
    {
        public override void Prepare(Core.IBlock block)
        {
            var fb = (FunctionReturn)block;
            InputBox.Text = fb.ReturnExpression;
        }

        public override void Save(Core.IBlock block)
        {
            var fb = (FunctionReturn)block;
            fb.ReturnExpression = InputBox.Text;
        }

        /// <summary>
        /// Passes the localized message, label and watermark texts, plus two flags whose meaning is
        /// set by SinglePropertyConfig.
        /// </summary>
        public FunctionReturnConfig()
            : base(Messages.Dialogs_Config_FunctionReturnMessage, Messages.Dialogs_Config_FunctionReturnLabel, Messages.Dialogs_Config_FunctionNameWatermark, true, false)
        {
        }
    }
}
