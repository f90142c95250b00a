/*
 * Applies shared options to project open and save dialogs: a default extension, a localized filter
 * and path checks. File existence is checked only when opening, open dialogs allow a single file
 * with the read-only box shown, and save dialogs prompt before overwriting.
 */
using Microsoft.Win32;
using JalviNex.Win.Localization;

namespace JalviNex.Win.Internals
{
  internal static class Dialogs
  {
    public static void InitializeProjectDialog(FileDialog dialog)
    {
      dialog.AddExtension     = true;
      dialog.CheckPathExists  = true;
      dialog.CheckFileExists  = dialog is OpenFileDialog;
      dialog.RestoreDirectory = true;
      dialog.ValidateNames    = true;
      // With AddExtension set, ".fep" is appended when the user types a name without an extension.
      dialog.DefaultExt       = ".fep";
      dialog.Filter           = Messages.Other_ProjectFileFilter;

      var openDialog = dialog as OpenFileDialog;
      var saveDialog = dialog as SaveFileDialog;

      if (openDialog != null)
      {
        openDialog.Multiselect    = false;
        openDialog.ReadOnlyChecked  = false;
        openDialog.ShowReadOnly     = true;
      }

      if (saveDialog != null)
      {
        saveDialog.OverwritePrompt = true;
      }
    }
  }
}
