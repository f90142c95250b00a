/*
 * Collects the settings for a new project: a name typed by the user, plus a runner type and a
 * scripting engine type chosen from the application parts. The constructor fills both combo boxes
 * with pairs of each type and its NameAttribute name, and the XAML shows the name while binding
 * the type back into Runner or ScriptingEngine. The OK button is enabled only while the name box
 * reports no validation errors.
 */
using System;
using System.Windows;
using JalviNex.Core.Composition;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;
using FLib.UI.Data.Validators;
using System.Linq;

namespace JalviNex.Win.Dialogs
{
    /// <summary>
    /// A dialog for the name, runner and scripting engine of a new project.
    /// </summary>
    public partial class ProjectSettingsDialog : BaseDialog
    {
        /// <summary>
        /// The name for the new project.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Set through the two-way SelectedValue binding of the Runners combo box, which takes
        /// Item1 of the chosen pair.
        /// </summary>
        public Type Runner { get; set; }

        /// <summary>
        /// Set the same way from the Engines combo box.
        /// </summary>
        public Type ScriptingEngine { get; set; }

        /// <summary>
        /// Creates a new dialog.
        /// </summary>
        public ProjectSettingsDialog(IApplicationParts parts)
        {
            InitializeComponent();

            // Materialised with ToArray so the combo box gets a fixed list and the query is not
            // re-run.
            Runners.ItemsSource =
                parts.Runners.Select(t => Tuple.Create(t, NameAttribute.GetName(t))).ToArray();

            Engines.ItemsSource =
                parts.ScriptingEngines.Select(t => Tuple.Create(t, NameAttribute.GetName(t))).ToArray();

            // Selecting the first entry in each list pushes it into Runner and ScriptingEngine
            // through the bindings, so both have a value even if the user never opens the lists.
            Runners.SelectedIndex = Engines.SelectedIndex = 0;

            // Sets the initial button state, because HasErrorsChanged fires only when the error
            // state changes.
            UpdateButtons(this, null);
        }

        /// <summary>
        /// Called when the user clicks the Yes-button.
        /// </summary>
        private void SetYes(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Yes);
        }

        /// <summary>
        /// Called when user clicks the Cancel-button.
        /// </summary>
        private void SetCancel(object sender, RoutedEventArgs e)
        {
            SetResult(DialogResult.Cancel);
        }

        /// <summary>
        /// Updates yes-button status.
        /// </summary>
        private void UpdateButtons(object sender, RoutedEventArgs e)
        {
            // HasErrorsChanged on InputBox can run during InitializeComponent, before YesButton
            // (declared later in the XAML) has been assigned.
            if (YesButton != null)
                YesButton.IsEnabled = Validation.GetErrorsCount(InputBox) == 0;
        }
    }
}
