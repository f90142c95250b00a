/*
 * Configures a condition block's expression with the single-field dialog, allowing an empty
 * expression and skipping identifier checks.
 */
using System.Windows;
using JalviNex.Core;
using JalviNex.Win.Localization;
using JalviNex.Core.Blocks;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Dialogs.Configs
{
    /// <summary>
    /// Configuration dialog for the condition block.
    /// </summary>
    [BlockConfig(typeof(JalviNex.Core.Blocks.Condition))]
    public sealed class ConditionConfig : SinglePropertyConfig
    {
        #region Constructor

        public ConditionConfig()
            : base(
                Messages.Dialogs_Config_ConditionMessage,
                Messages.Dialogs_Config_ConditionLabel,
                Messages.Dialogs_Config_ConditionWatermark,
                true)
        {
        }

        #endregion

        #region Public overrides

        public override void Prepare(IBlock block)
        {
            var condition = (JalviNex.Core.Blocks.Condition)block;
            // Prepare and Save both use InputBox.Text directly. Their direct casts throw
            // InvalidCastException for any other block type.
            InputBox.Text = condition.Expression;
        }

        public override void Save(IBlock block)
        {
            var condition = (JalviNex.Core.Blocks.Condition)block;
            // An empty or whitespace expression is saved unchanged, since this dialog allows empty
            // input.
            condition.Expression = InputBox.Text;
        }

        #endregion
    }
}
