/*
 * Drives the runner over small programs laid out on the first board with project.Put. It checks
 * the walk order, synchronous RunToEnd and Step, and the awaitable ParallelRunner wrapper with its
 * property notifications, Stop and cancellation. Other tests check that a Condition picks a side
 * by its expression. They also check that start and step problems come back as StepError values
 * whose Location names the faulty cell, or Location.Invalid when no cell is to blame. Errors are
 * returned rather than thrown, so each test asserts on a null or non-null result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JalviNex.Core;
using JalviNex.Core.Blocks;
using JalviNex.Core.Blocks.Ways;
using JalviNex.Core.Utilities;
using Xunit;

namespace JalviNex.Tests
{
    public class RunnerTests
    {
        /// <summary>
        /// Start, every kind of way, and Finish, in the order they are walked.
        /// </summary>
        private static Project WaysProgram()
        {
            // Points are (x, y) with y growing downwards, since the first step from (0,0) lands on
            // (0,1); the path runs along row 2, loops through columns 4 and 5, and comes back to
            // Finish at (2,5), passing each cell once.
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            project.Put<Vertical>(0, 1);
            project.Put<TopRightTurn>(0, 2);
            project.Put<Horizontal>(1, 2);
            project.Put<Cross>(2, 2);
            project.Put<CombinedAllToRight>(3, 2);
            project.Put<TopLeftTurn>(4, 2);
            project.Put<BottomRightTurn>(4, 1);
            project.Put<CombinedAllToBottom>(5, 1);
            project.Put<Vertical>(5, 2);
            project.Put<CombinedAllToLeft>(5, 3);
            project.Put<BottomRightTurn>(4, 3);
            project.Put<Vertical>(4, 4);
            project.Put<TopLeftTurn>(4, 5);
            project.Put<CombinedAllToTop>(3, 5);
            project.Put<BottomLeftTurn>(3, 4);
            project.Put<BottomRightTurn>(2, 4);
            project.Put<Finish>(2, 5);
            return project;
        }

        [Fact]
        public async Task ProgramRunsByStepsAndByRun()
        {
            var project = WaysProgram();
            var visited = new List<Point>();

            // RunToEnd records every position it leaves, Start included but Finish not, so the
            // count is one less than the 18 blocks and the last entry is (2,4).
            Assert.Null(project.RunToEnd(visited));
            Assert.Equal(project.Boards[0].Blocks.Count - 1, visited.Count);
            Assert.Equal(new Point(2, 4), visited.Last());
            // A Step after the end gives no error; the runner stays Stopped and keeps Finish as
            // its previous location.
            Assert.Null(project.Runner.Step());
            Assert.Equal(RunnerState.Stopped, project.Runner.State);
            Assert.Equal(new Point(2, 5), project.Runner.PreviousLocation.Position);

            // ParallelRunner wraps the same runner, gives awaitable versions of its calls and
            // raises PropertyChanged for State and CurrentLocation.
            var runner = new ParallelRunner(project.Runner);
            var changed = new List<string>();
            runner.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.Null(await runner.Start());
            Assert.Contains("State", changed);
            Assert.Contains("CurrentLocation", changed);
            Assert.Null(await runner.Run());
            Assert.Equal(RunnerState.Stopped, runner.State);
            Assert.False(runner.IsRunning);

            // After a restart, one Step moves from Start at (0,0) to (0,1); Stop then resets the
            // current location to Location.Invalid.
            Assert.Null(await runner.Start());
            Assert.Null(await runner.Step());
            Assert.Equal(new Point(0, 1), runner.CurrentLocation.Position);
            await runner.Stop();
            Assert.Equal(RunnerState.Stopped, runner.State);
            Assert.Equal(Location.Invalid, runner.CurrentLocation);
        }

        [Fact]
        public async Task RunGoesOnUntilCancelled()
        {
            // The ways after Start are laid out as a loop through (0,1), (1,1), (1,2) and (0,2)
            // with no Finish, so Run cannot end by itself.
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            project.Put<CombinedAllToRight>(0, 1);
            project.Put<BottomLeftTurn>(1, 1);
            project.Put<TopLeftTurn>(1, 2);
            project.Put<TopRightTurn>(0, 2);
            var runner = new ParallelRunner(project.Runner);
            Assert.Null(await runner.Start());

            // The token cancels after 100 ms; a cancelled Run returns no error and leaves the
            // state Running rather than Stopped.
            var cancellation = new CancellationTokenSource(100);
            Assert.Null(await runner.Run(cancellation.Token));
            Assert.Equal(RunnerState.Running, runner.State);
        }

        [Theory]
        [InlineData("x > 1", 0)]
        [InlineData("x < 1", 2)]
        public void ConditionGoesLeftWhenTrueAndRightWhenFalse(string expression, int column)
        {
            // The script sets x to 2, and the Condition at (1,2) leads to column 0 when true or
            // column 2 when false, where a turn leads down to Finish.
            var project = App.NewProject();
            project.Put<Start>(1, 0);
            project.Put<Script>(1, 1, b => b.Code = "x = 2");
            project.Put<Condition>(1, 2, b => b.Expression = expression);
            project.Put<BottomRightTurn>(0, 2);
            project.Put<BottomLeftTurn>(2, 2);
            project.Put<Finish>(column, 3);

            var visited = new List<Point>();
            Assert.Null(project.RunToEnd(visited));
            // visited holds Start, Script, Condition and then the turn at (column, 2), so index 3
            // shows which side was taken.
            Assert.Equal(new Point(column, 2), visited[3]);
        }

        /// <summary>
        /// Expects RunToEnd to fail; with no point given, the error must carry Location.Invalid,
        /// otherwise the location of that point on the first board.
        /// </summary>
        private static StepError Error(Project project, Point? at = null)
        {
            var error = project.RunToEnd();
            Assert.NotNull(error);
            if (at == null)
                Assert.Equal(Location.Invalid, error.Location);
            else
                Assert.Equal(new Location(project.Boards[0], at.Value), error.Location);
            return error;
        }

        [Fact]
        public void StartingNeedsExactlyOneStart()
        {
            var project = App.NewProject();
            // With no Start there is no cell to blame, and the same holds when a second Start sits
            // on another board.
            Assert.Contains("no Start", Error(project).Message);
            project.Put<Start>(0, 0);
            project.AddBoard().Name = "Other";
            project.Boards[1][new Point(3, 3)] = project.BlockFactory.CreateBlock<Start>();
            Assert.Contains("more than one", Error(project).Message);
        }

        [Fact]
        public void ErrorsPointAtTheBlock()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            // Each Put replaces the block at (0,1), so the same cell is tried empty, as a way that
            // cannot be entered from above, as a turn leading off the board, as a failing script
            // and as a return outside any function.
            Assert.Contains("empty", Error(project, new Point(0, 1)).Message);

            project.Put<Horizontal>(0, 1);
            Assert.Contains("cannot be entered", Error(project, new Point(0, 1)).Message);

            project.Put<TopLeftTurn>(0, 1);
            Assert.Contains("off the board", Error(project, new Point(0, 1)).Message);

            project.Put<Script>(0, 1, b => b.Code = "y = undefined + 1");
            Assert.Contains("undefined", Error(project, new Point(0, 1)).Message);

            project.Put<FunctionReturn>(0, 1, b => b.ReturnExpression = "1");
            Assert.Contains("inside a function", Error(project, new Point(0, 1)).Message);
        }

        [Fact]
        public void FunctionDefinedTwiceIsRefusedAtStart()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            project.Put<FunctionDefinition>(3, 0, b => b.Name = "f");
            project.Put<FunctionDefinition>(5, 0, b => b.Name = "f");
            // The duplicate name is reported at (5,0), naming the function in quotes.
            Assert.Contains("'f'", Error(project, new Point(5, 0)).Message);
        }

        [Fact]
        public void FunctionDefinitionIsEnteredOnlyByACall()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            project.Put<FunctionDefinition>(0, 1, b => b.Name = "f");
            // Walking down from Start onto a FunctionDefinition is an error, because a definition
            // may only be entered through a call.
            Assert.Contains("entered by a call", Error(project, new Point(0, 1)).Message);
        }
    }
}
