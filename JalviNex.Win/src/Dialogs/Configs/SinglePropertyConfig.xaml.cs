/*
 * Provides a one-field block dialog. Subclasses pass the message, label, optional watermark and
 * two validation switches, and implement Prepare and Save against InputBox. The constructor adds
 * validation rules to the input's text binding, and the Yes button tracks whether those rules
 * report errors.
 */
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core;
using FLib.UI.Data.Validators;
using MahApps.Metro.Controls;
using JalviNex.Win.Localization;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Utilities;

namespace JalviNex.Win.Dialogs.Configs
{
    /// <summary>
    /// Interaction logic for SinglePropertyConfig.xaml
    /// </summary>
    public abstract partial class SinglePropertyConfig : BaseDialog, IBlockConfig
    {
        #region Constructor

        public SinglePropertyConfig(string message, string label, string watermark,
            bool allowEmpty = false, bool validateIdentifiers = false)
        {
            InitializeComponent();
            Message.Text = message;
            Label.Text = label;
            if (!string.IsNullOrWhiteSpace(watermark))
                TextboxHelper.SetWatermark(InputBox, watermark);

            // The rules are added to the existing binding on InputBox's Text, joining any rules it
            // already lists.
            var validators = InputBox.GetBindingExpression(TextBox.TextProperty).ParentBinding.ValidationRules;

            // ValidatesOnTargetUpdated also checks values pushed into the box, so an empty
            // starting value fails at once.
            if (!allowEmpty)
                validators.Add(new NotEmptyValidator
                {
                    Message = Messages.Dialogs_MandatoryField,
                    ValidatesOnTargetUpdated = true
                });

            // Both rules can apply together; with the default arguments, only empty input is
            // rejected.
            if (validateIdentifiers)
                validators.Add(new IdentifierValidator
                {
                    Message = Messages.Dialogs_IdentifierExpected,
                    ValidatesOnTargetUpdated = true
                });

            // This is called after the rules are added, so the button's starting state reflects
            // them.
            UpdateButtons(this, null);
        }

        #endregion

        #region Event handlers

        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        private void UpdateButtons(object sender, RoutedEventArgs e)
        {
            // Will be called while Dialog is being initialized
            if (YesButton == null)
                return;
            YesButton.IsEnabled = FLib.UI.Data.Validators.Validation.GetErrorsCount(InputBox) == 0;
        }
        #endregion

        #region Properties

        public abstract void Prepare(IBlock block);

        public abstract void Save(IBlock block);

        public string EnteredText { get; set; }
        #endregion
    }
}
