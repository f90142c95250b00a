/*
 * Manages the shell's single active project: opening one from a file, creating a new one, saving
 * it, and deciding whether the application may close. Opening and creating do their loading or
 * factory work on a background task while a wait dialog is shown. They then go through
 * ChangeActiveProject, which first calls TryCloseCurrentProject; that method asks the user to
 * save, discard or cancel when the current view model reports unsaved changes. ActiveProject,
 * ActiveProjectVM and ActiveProjectPath are shared by all these methods. SaveProject writes to the
 * known path and falls back to SaveProjectAs when there is none. CanClose uses the same close
 * check to answer the framework.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using MetroLog;
using FLib;
using JalviNex.Core;
using JalviNex.Win.Dialogs;
using JalviNex.Win.Project;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Internals;
using JalviNex.Win.Localization;

namespace JalviNex.Win.Shell
{
	/// <summary>
	/// Implementing Caliburn.Micro's IGuardClose makes the framework call CanClose and wait for its
	/// callback before shutting the shell down.
	/// </summary>
	public sealed class ShellViewModel : INotifyPropertyChanged, Caliburn.Micro.IGuardClose
	{
		private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("Win.ShellVM");

		public event PropertyChangedEventHandler? PropertyChanged;

		public ProjectViewModel? ActiveProjectVM { get; private set; }

		public IDialogManager DialogManager { get { return _DialogManager; } }
		public IMenuManager MenuManager { get { return _MenuManager; } }

		/// <summary>
		/// An empty value means the project has no file yet, so SaveProject sends the user to
		/// SaveProjectAs to pick one.
		/// </summary>
		private string ActiveProjectPath = string.Empty;
		private readonly ProjectLoader ProjectLoader;
		private readonly IViewModelFactory VMFactory;
		private readonly IProjectFactory ProjectFactory;
		private readonly IDialogManager _DialogManager;
		private readonly IMenuManager _MenuManager;
		/// <summary>
		/// Starts as null despite the non-nullable type; every null check on it in this class reads
		/// null as "no project open".
		/// </summary>
		private JalviNex.Core.Project ActiveProject = null!;

		public ShellViewModel(IViewModelFactory vmFactory, ProjectLoader loader, IProjectFactory projectFactory,
			IDialogManager dlgManager, IMenuManager menuManager)
		{
			VMFactory = vmFactory;
			ProjectLoader = loader;
			ProjectFactory = projectFactory;
			_DialogManager = dlgManager;
			_MenuManager = menuManager;

			// Initialize main menu
			this.MenuManager.AddMenu(this, MenuPlacement.Left, 0, "");
		}

		public void TryClose(bool? dialogResult = null) { }

		/// <summary>
		/// The result goes through the callback rather than a return value. It is false when the
		/// user cancels the unsaved-changes prompt or the save they chose does not succeed.
		/// </summary>
		public async void CanClose(Action<bool> callback)
		{
			Logger.Info("Close the application.");
			bool res = await TryCloseCurrentProject();
			callback(res);
		}

		public async void OpenExistingProject()
		{
			Logger.Debug("Open existing project.");
			// Ask path
			var dialog = new OpenFileDialog();
			Internals.Dialogs.InitializeProjectDialog(dialog);
			if (dialog.ShowDialog() != true)
				return;

			string? message = null;
			var dlgWait = new WaitDialog();
			var closeDlgTask = this.DialogManager.Show(dlgWait);

			Logger.Debug("Opening project from file '{0}'.", dialog.FileName);
			JalviNex.Core.Project? project = null;
			try
			{
				// Loading runs on a pool thread so the wait dialog stays responsive; the stream is
				// disposed as soon as the lambda returns.
				project = await Task.Run(() =>
				{
					using var stream = dialog.OpenFile();
					return ProjectLoader.Load(stream);
				});
			}
			catch (Exception ex)
			{
				message = Messages.ShellVM_CannotLoadProject;
				Logger.Warn("Cannot open project.", ex);
			}
			// Reached with null both after an exception and when Load itself returns null; the ??
			// keeps the load-error message set in the catch instead of overwriting it.
			if (project == null)
			{
				message = message ?? Messages.ShellVM_ProjectFileIsInvalid;
				Logger.Warn("Cannot open project.");
			}
			else
			{
				Logger.Info("Project '{0}' opened.", project.Name);
			}

			// The wait dialog is closed before any error message or unsaved-changes prompt is
			// shown, so the two dialogs never overlap.
			dlgWait.Close();
			await closeDlgTask;

			if (message != null)
				await this.DialogManager.Show(new MessageDialog(message));
			// The path changes only once the current project is closed, so saving it on the way
			// writes to its own file.
			else if (await this.ChangeActiveProject(project!))
				this.ActiveProjectPath = dialog.FileName;
		}

		public async void CreateNewProject()
		{
			Logger.Debug("Creating new project.");
			// Choose runner and scripting engine
			ProjectSettingsDialog? dlg = null;
			// The settings dialog is handed back through the out parameter; only a Yes result goes
			// on to create the project.
			var res = await this.DialogManager.Show(out dlg);
			if (res != DialogResult.Yes)
				return;

			var dlgWait = new WaitDialog();
			var closeDlgTask = this.DialogManager.Show(dlgWait);
			JalviNex.Core.Project project;
			try
			{
				Logger.Info("Creating project '{0}'; runner: {1}; engine: {2}.",
					dlg.Name, dlg.Runner.FullName, dlg.ScriptingEngine.FullName);
				project = await Task.Run(() => ProjectFactory.CreateProject(dlg.Runner!, dlg.ScriptingEngine!));
				project.Name = dlg.ProjectName;
			}
			finally
			{
				// Gone before the unsaved-changes prompt is shown.
				dlgWait.Close();
				// Because this sits in finally, the wait dialog is closed even if the factory
				// throws, and the exception then leaves this async void method.
				await closeDlgTask;
			}
			if (await this.ChangeActiveProject(project))
				this.ActiveProjectPath = null!;
		}

		/// <summary>
		/// The project is swapped only when TryCloseCurrentProject returns true, otherwise the new
		/// project is dropped and false is returned.
		/// </summary>
		private async Task<bool> ChangeActiveProject(JalviNex.Core.Project project)
		{
			// The current project is closed first, so a Cancel leaves both the old project and its
			// view model untouched.
			if (!await TryCloseCurrentProject())
				return false;
			ActiveProjectVM = VMFactory.CreateProject(project);
			ActiveProject = project;
			this.PropertyChanged.Raise(this, _ => _.ActiveProjectVM);
			// CanSaveProjectAs is derived from ActiveProject, so bindings must be told it may have
			// changed.
			this.PropertyChanged.Raise(this, _ => _.CanSaveProjectAs);
			return true;
		}

		public bool CanSaveProjectAs => ActiveProject != null;
		public bool SaveProjectAs()
		{
			// Validate project before opening save dialog
			Logger.Debug("Saving project to new file.");
			try
			{
				// Validation happens before the save dialog, so the user is never asked for a file
				// for a project that cannot be saved.
				ProjectLoader.Validate(ActiveProject!);
			}
			catch (Exception ex)
			{
				Logger.Warn("Project '{0}' is invalid.".FormatWith(ActiveProject!.Name), ex);
				this.DialogManager.Show(new MessageDialog(Messages.ShellVM_ProjectIsInvalid));
				return false;
			}

			var dialog = new SaveFileDialog();
			Internals.Dialogs.InitializeProjectDialog(dialog);
			if (dialog.ShowDialog() == true)
			{
				Logger.Info("Saving project '{0}' to '{1}'.", ActiveProject!.Name, dialog.FileName);
				try
				{
					using (var stream = dialog.OpenFile())
					{
						ProjectLoader.Save(ActiveProject!, stream);
					}
				}
				catch (Exception ex)
				{
					this.DialogManager.Show(new MessageDialog(Messages.ShellVM_CannotSaveProject));
					Logger.Warn("Cannot save project to the file.", ex);
					return false;
				}
				this.ActiveProjectPath = dialog.FileName;
				// IsChanged is cleared only after the write succeeds, so a failed save keeps the
				// unsaved-changes prompt active.
				this.ActiveProjectVM!.IsChanged = false;
				return true;
			}
			return false;
		}

		public void SaveProjectAsNoCond()
		{
			if (ActiveProject == null)
				return;
			SaveProjectAs();
		}

		private async Task<bool> TryCloseCurrentProject()
		{
			// With no project or no pending changes, closing needs no prompt.
			if (ActiveProject == null || !ActiveProjectVM!.IsChanged)
				return true;
			Logger.Info("Project is not saved, asking user for action.");

			var res = await this.DialogManager.Show(new AskMessageDialog(Messages.ShellVM_ProjectNotSaved, yesButton: true, noButton: true, cancelButton: true));
			switch (res)
			{
			case DialogResult.Yes: // Save
				// Returns the save's own result, so a failed save or a cancelled file dialog keeps
				// the current project open.
				return this.SaveProject();

			case DialogResult.Cancel: // Abort
				Logger.Info("Aborted.");
				return false;

			// Any result other than Yes or Cancel counts as abandoning the changes.
			default: // Abandon
				Logger.Info("User decided to abandon changes.");
				return true;
			}
		}

		public bool SaveProject()
		{
			if (ActiveProject == null)
				return true;

			Logger.Debug("Saving project.");
			if (String.IsNullOrEmpty(ActiveProjectPath))
				return this.SaveProjectAs();

			try
			{
				ProjectLoader.Validate(ActiveProject);
			}
			catch (Exception ex)
			{
				Logger.Warn("Project '{0}' is invalid.".FormatWith(ActiveProject.Name), ex);
				this.DialogManager.Show(new MessageDialog(Messages.ShellVM_ProjectIsInvalid));
				return false;
			}

			Logger.Info("Saving project '{0}' to '{1}'.", ActiveProject.Name, ActiveProjectPath);
			try
			{
				// FileMode.Create truncates an existing file, so the whole project is rewritten
				// rather than appended to.
				using (var stream = new FileStream(this.ActiveProjectPath, FileMode.Create, FileAccess.Write))
				{
					ProjectLoader.Save(ActiveProject!, stream);
				}
			}
			catch (Exception ex)
			{
				this.DialogManager.Show(new MessageDialog(Messages.ShellVM_CannotSaveProject));
				Logger.Warn("Cannot save project to the file.", ex);
				return false;
			}
			this.ActiveProjectVM!.IsChanged = false;
			return true;
		}
	}
}
