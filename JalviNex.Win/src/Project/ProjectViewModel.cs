using Caliburn.Micro;
using JalviNex.Core;
using JalviNex.Core.Utilities;
using JalviNex.Win.Dialogs;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Localization;
using FLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Action = System.Action;

namespace JalviNex.Win.Project
{
    /// <summary>
    /// Main view of the currently opened project.
    /// </summary>
    public sealed class ProjectViewModel : Conductor<BoardViewModel>.Collection.OneActive
    {
        private static readonly MetroLog.ILogger Logger = MetroLog.LogManagerFactory.DefaultLogManager.GetLogger("Win.ProjectVM");

        private readonly Core.Project Project;
        private readonly ParallelRunner Runner;
        private readonly IViewModelFactory VMFactory;
        private readonly SelectionManager Selection;
        private readonly IDialogManager DialogManager;
        private readonly Tuple<string, ProjectToolboxItem[]>[] _Toolbox;
        private readonly Dictionary<Board, BoardViewModel> BoardToVM = new Dictionary<Board, BoardViewModel>();
        private Board PreviousError;
        private System.Threading.CancellationTokenSource RunCancellation;

        /// <summary>
        /// Contains information about whether the project has changed since the last save. This doesn't contain the state of the boards.
        /// </summary>
        private bool _IsChanged;

        /// <summary>
        /// Indicates whether the project has changed since the last save.
        /// </summary>
        public bool IsChanged
        {
            // The project counts as changed if its own flag is set or any board reports a change;
            // one changed board is enough.
            get { return _IsChanged || BoardToVM.Values.Any(b => b.IsChanged); }
            set
            {
                _IsChanged = value;
                // Setting the value is pushed to every board, so marking the project saved also
                // clears each board's flag.
                BoardToVM.Values.ForEach(b => b.IsChanged = value);
            }
        }

        /// <summary>
        /// Indicates whether the project can be started.
        /// </summary>
        public bool CanStart
        {
            // Every guard also requires the runner not to be busy, so no command can start while
            // an asynchronous operation is still pending.
            get { return Runner.State == RunnerState.Stopped && !Runner.IsRunning; }
        }

        /// <summary>
        /// Indicates whether the project can be stopped.
        /// </summary>
        public bool CanStop
        {
            get { return Runner.State != RunnerState.Stopped && !Runner.IsRunning; }
        }

        /// <summary>
        /// Indicates whether the project can be run.
        /// </summary>
        public bool CanRun
        {
            get { return !Runner.IsRunning; }
        }

        /// <summary>
        /// Indicates whether the project can execute a single step.
        /// </summary>
        public bool CanStep
        {
            get { return Runner.State != RunnerState.Stopped && !Runner.IsRunning; }
        }

        /// <summary>
        /// True if the project can be paused.
        /// </summary>
        public bool CanPause
        {
            // Pause is only offered while a fast run is in progress, because the cancellation
            // source exists only between creating it and the end of Run; a single step has none to
            // cancel.
            get { return Runner.State == RunnerState.Running && Runner.IsRunning && RunCancellation != null && !RunCancellation.IsCancellationRequested; }
        }

        /// <summary>
        /// Indicates whether we should display state change icon. It appears only if the runner i waiting for something.
        /// </summary>
        public bool DisplayWaitIcon
        {
            get { return !CanStart && !CanStop && !CanRun && !CanStep && !CanPause; }
        }

        /// <summary>
        /// Starts the project.
        /// </summary>
        public async void Start()
        {
            Logger.Trace("Trying to start the project.");

            // The error mark from the previous attempt is cleared before every new start, step or
            // run.
            RemoveError();
            var error = await Runner.Start();
            AfterStepActions(error);
        }

        /// <summary>
        /// Stops the project.
        /// </summary>
        public async void Stop()
        {
            Logger.Trace("Stopping the project.");

            // The current marker is hidden before stopping, while the current location still
            // points to a board; AfterStepActions is then given no error.
            ActivateBoard(Runner.CurrentLocation.Board)?.Display.HideCurrent();
            await Runner.Stop();
            AfterStepActions(null);
        }

        /// <summary>
        /// Runs the project.
        /// This starts the project with not visual effects as if it's in production.
        /// </summary>
        public async void Run()
        {
            Logger.Trace("Performing fast-run on the project.");

            RemoveError();
            StepError error = null;

            // A stopped project is started first; a project already started or stepped continues
            // from where it is.
            if (Runner.State == RunnerState.Stopped)
                error = await Runner.Start();

            // If starting fails, the run is skipped and the start error is reported instead.
            if (error == null)
            {
                // A fresh source for every run, so a cancellation requested by an earlier pause
                // cannot stop this run at once.
                RunCancellation = new System.Threading.CancellationTokenSource();
                error = await Runner.Run(RunCancellation.Token);
                // Clearing the source makes CanPause false again once the run has ended or been
                // paused.
                RunCancellation = null;
            }

            AfterStepActions(error);
        }


        /// <summary>
        /// Calls <see cref="Run"/> only if the guards allow.
        /// </summary>
        public void RunNoGuard()
        {
            if (CanRun)
                Run();
        }

        /// <summary>
        /// Performs a single step.
        /// </summary>
        public async void Step()
        {
            Logger.Trace("Performing single step on the project.");

            RemoveError();
            var error = await Runner.Step();
            AfterStepActions(error);
        }

        /// <summary>
        /// Pauses executing the project.
        /// </summary>
        public void Pause()
        {
            RunCancellation.Cancel();
            // Cancelling does not change any runner property by itself, so the command guards are
            // refreshed here to disable Pause straight away.
            NotifyStateChanges(this, null);
        }

        /// <summary>
        /// Starts or steps the project depending on that state.
        /// </summary>
        public void HotkeyStartOrStep()
        {
            // One hotkey starts a stopped project and steps a started one; it does nothing while
            // the runner is busy.
            if (CanStart)
                Start();
            else if (CanStep)
                Step();
        }

        /// <summary>
        /// Adds new board to the project.
        /// </summary>
        public async void AddNewBoard()
        {
            Logger.Trace("Adding new board to the project.");

            var dialog = new InputDialog(Messages.BoardVM_BoardNameMessage, Messages.BoardVM_BoardNameLabel, Messages.BoardVM_BoardNameWatermark, false, "");
            var dialogResult = await DialogManager.Show(dialog);
            if (dialogResult == DialogResult.Yes)
            {
                Logger.Debug("Adding new board named {0}.", dialog.EnteredText);
                var board = Project.AddBoard();
                // The entered name is used as it is, including an empty one.
                board.Name = dialog.EnteredText;

                ActivateBoard(board);
                // Only the project flag is set; the new board's own flag is left as it is.
                _IsChanged = true;
            }
        }

        /// <summary>
        /// Changes the project name.
        /// </summary>
        [SuppressMessage("Globalization", "CA1307:Specify StringComparison", Justification = "This is not culture sentive.")]
        public async void ChangeProjectName()
        {
            Logger.Debug("Changing project name.");

            var dialog = new InputDialog(Messages.ProjectVM_ProjectNameMessage, Messages.ProjectVM_ProjectNameLabel, Messages.ProjectVM_ProjectNameWatermark, false, Project.Name);
            DialogResult dialogResult = await DialogManager.Show(dialog);
            if (dialogResult == DialogResult.Yes)
                Project.Name = dialog.EnteredText;
        }

        /// <summary>
        /// Gets list of the toolbox items.
        /// </summary>
        public Tuple<string, ProjectToolboxItem[]>[] Toolbox
        {
            get { return _Toolbox; }
        }

        /// <summary>
        /// Places chosen block to the selector.
        /// </summary>
        /// <param name="item">Block.</param>
        public void SelectItem(ProjectToolboxItem item)
        {
            Logger.Debug("Selecting '{0}' from the toolbox.", item.Name);
            Selection.SelectSingle(item);
        }

        #region Initialization

        /// <summary>
        /// Creates project view model for the specified project.
        /// </summary>
        /// <param name="project">Project.</param>
        /// <param name="vmFactory">View model factory.</param>
        /// <param name="bvFactory">Block view factory.</param>
        /// <param name="selection">Selection manager.</param>
        /// <param name="dialogManager">Dialog manager.</param>
        public ProjectViewModel(Core.Project project, IViewModelFactory vmFactory, IBlockViewFactory bvFactory, SelectionManager selection, IDialogManager dialogManager, IMenuManager menuManager)
        {
            Project = project;
            // The project runner is wrapped so that its steps can be awaited without blocking the
            // UI thread.
            Runner = new ParallelRunner(project.Runner);
            VMFactory = vmFactory;
            Selection = selection;
            DialogManager = dialogManager;

            _Toolbox = PrepareToolbox(bvFactory);

            // View models are created before subscribing to BoardsChanged, so each existing board
            // is added exactly once.
            Project.Boards.ForEach(b => CreateBoardVM(b));

            Project.PropertyChanged += InvalidateIsChanged;
            Project.BoardsChanged += OnBoardsChanged;
            // Any runner property change refreshes all command guards and the wait icon together.
            Runner.PropertyChanged += NotifyStateChanges;

            menuManager.AddMenu(this, MenuPlacement.Left, 1, "Left");
            menuManager.AddMenu(this, MenuPlacement.Central, 0, "");
            menuManager.AddMenu(this, MenuPlacement.Right, 0, "Board");
        }

        /// <inheritdoc />
        public override void ActivateItem(BoardViewModel item)
        {
            base.ActivateItem(item);
            item.Activate();
        }

        private void AfterStepActions(StepError status)
        {
            if (status != null)
            {
                Logger.Warn("Project has errors. Message: " + status.Message);
                // The dialog is not awaited, so the boards are marked while the message is still
                // open.
                DialogManager.Show(new MessageDialog(status.Message));

                // Errors without a location are only reported in the dialog; nothing is marked on
                // a board.
                if (status.Location != Location.Invalid)
                {
                    // Remembered so that RemoveError can clear the mark before the next start,
                    // step or run.
                    PreviousError = status.Location.Board;
                    ActivateBoard(status.Location.Board)?.Display.MarkAsError(status.Location.Position);
                }
            }

            // The marker of the previous position is hidden before the current one is drawn, so
            // only one board position is shown as current; if both are on the same board, the new
            // mark is drawn last.
            if (Runner.PreviousLocation != Location.Invalid)
            {
                ActivateBoard(Runner.PreviousLocation.Board)?.Display.HideCurrent();
            }

            // A stopped runner has no current location to show.
            if (Runner.State != RunnerState.Stopped)
            {
                ActivateBoard(Runner.CurrentLocation.Board)?.Display.MarkAsCurrent(Runner.CurrentLocation.Position);
            }
        }

        private void RemoveError()
        {
            if (PreviousError != null)
            {
                BoardViewModel oldBoard = null;
                // The board that had the error may have been removed in the meantime, so a missing
                // entry is tolerated.
                if (BoardToVM.TryGetValue(PreviousError, out oldBoard))
                    oldBoard.Display.HideError();
            }
        }

        private BoardViewModel ActivateBoard(Board board)
        {
            // Every board of the project gets a view model in the constructor or in
            // OnBoardsChanged; a removed board, where the runner may still stand, has none.
            BoardViewModel boardVM = null;
            if (!BoardToVM.TryGetValue(board, out boardVM))
                return null;

            // The change of the active item is not forced to close the previously active board, so
            // its view model stays in Items.
            ChangeActiveItem(boardVM, false);
            boardVM.Activate();
            return boardVM;
        }

        private BoardViewModel CreateBoardVM(Board board)
        {
            var vm = VMFactory.CreateBoard(board);
            Items.Add(vm);
            BoardToVM.Add(board, vm);
            return vm;
        }

        private Tuple<string, ProjectToolboxItem[]>[] PrepareToolbox(IBlockViewFactory bvFactory)
        {
            var categorizedBlockTypes = BlocksCategorizer.Categorize(Project.BlockFactory.AvailableBlocks);
            var toolbox = categorizedBlockTypes
                    .Select(c => Tuple.Create(
                        c.Item1, c.Item2.Select(t => bvFactory.CreateView(t)).Where(t => t != null).Select(v => new ProjectToolboxItem(v.GetType().Name, v)).ToArray()
                    ))
                    .ToArray();

            Logger.Info("The toolbox with {0} items created.", toolbox.Length);
            // The check compares the number of items in all categories with the number of available blocks.
            var items = toolbox.Sum(c => c.Item2.Length);
            if (items != Project.BlockFactory.AvailableBlocks.Length)
                Logger.Warn("{0} items don't have corresponding views!", Project.BlockFactory.AvailableBlocks.Length - items);
            return toolbox;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "_IsChanged", Justification = "Is `IsChanged` setter.")]
        private void InvalidateIsChanged(object sender, EventArgs e)
        {
            _IsChanged = true;
        }

        private void OnBoardsChanged(object sender, BoardEventArgs e)
        {
            // Setting through the property also marks every board as changed.
            IsChanged = true;

            // A removed board loses its tab and its entry in the board map.
            if (e.Removed)
            {
                Items.Remove(BoardToVM[e.Board]);
                BoardToVM.Remove(e.Board);
            }
            else
                CreateBoardVM(e.Board);
        }

        private void NotifyStateChanges(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanStart);
            NotifyOfPropertyChange(() => CanStop);
            NotifyOfPropertyChange(() => CanStep);
            NotifyOfPropertyChange(() => CanRun);
            NotifyOfPropertyChange(() => CanPause);
            NotifyOfPropertyChange(() => DisplayWaitIcon);
        }

        #endregion
    }
}
