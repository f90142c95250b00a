/*
 * Checks how a project is put together from the kernel that App.CreateKernel builds. It covers
 * which runner and scripting engine parts are registered, and that each project made by
 * IProjectFactory gets its own runner, engine and block factory. It checks that blocks made by a
 * factory point back at the project that owns it. It also covers the localized names of parts, the
 * BoardsChanged event on adding and removing boards, the toolbox list of block types for each
 * engine and how it is grouped, and the folder the Ruby plugin is loaded from.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using JalviNex.Core;
using JalviNex.Core.Blocks;
using JalviNex.Core.Blocks.Basic;
using JalviNex.Core.Blocks.Ways;
using JalviNex.Core.Composition;
using JalviNex.Win.Infrastructure;
using Ninject;
using Xunit;

namespace JalviNex.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void NewProjectHasItsOwnRunnerEngineAndBlockFactory()
        {
            var kernel = App.CreateKernel();
            var parts = kernel.Get<IApplicationParts>();
            // Exactly one runner is registered; engine names are sorted before comparing, so
            // registration order does not matter.
            Assert.Equal(new[] { "SimpleRunner" }, parts.Runners.Select(t => t.Name));
            Assert.Equal(new[] { "CLikeEngine", "Ruby" }, parts.ScriptingEngines.Select(t => t.Name).OrderBy(n => n));

            var factory = kernel.Get<IProjectFactory>();
            // Both projects name the same runner part, yet each is expected to get a separate
            // runner instance, as checked below.
            var clike = factory.CreateProject(App.Part(kernel, "SimpleRunner"), App.Part(kernel, "CLikeEngine"));
            var ruby = factory.CreateProject(App.Part(kernel, "SimpleRunner"), App.Part(kernel, "Ruby"));

            Assert.Equal("CLikeEngine", clike.ScriptingEngine.GetType().Name);
            Assert.Equal("Ruby", ruby.ScriptingEngine.GetType().Name);
            Assert.NotSame(clike.Runner, ruby.Runner);
            Assert.NotSame(clike.BlockFactory, ruby.BlockFactory);
            // Blocks created through a factory, by generic call or by Type, hold a reference to
            // the project that owns that factory.
            Assert.Same(clike, clike.BlockFactory.CreateBlock<Start>().Project);
            Assert.Same(ruby, ((Script)ruby.BlockFactory.CreateBlock(typeof(Script))).Project);

            // The runner and the engine work on their own project: only clike has a Start block.
            clike.AddBoard()[new Point(0, 0)] = clike.BlockFactory.CreateBlock<Start>();
            // A null result means starting succeeded; the non-null result for ruby shows its
            // runner does not see the Start block placed on clike's board.
            Assert.Null(clike.Runner.Start());
            Assert.NotNull(ruby.Runner.Start());
        }

        [Fact]
        public void RunnersAndEnginesAreOfferedByName()
        {
            var culture = CultureInfo.CurrentUICulture;
            // The UI culture is changed twice below, so the finally block puts it back even when
            // an assertion fails.
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("en-US");
                var kernel = App.CreateKernel();
                // The same part gives a different name under en-US and pl-PL, while the runner's
                // name under pl-PL equals its type name.
                Assert.Equal("C dialect", NameAttribute.GetName(App.Part(kernel, "CLikeEngine")));
                CultureInfo.CurrentUICulture = new CultureInfo("pl-PL");
                Assert.Equal("Dialekt C", NameAttribute.GetName(App.Part(kernel, "CLikeEngine")));
                Assert.Equal("SimpleRunner", NameAttribute.GetName(App.Part(kernel, "SimpleRunner")));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void BoardsAreAddedRenamedAndRemoved()
        {
            // A new project starts with one board named Main, as the name list after AddBoard
            // shows.
            var project = App.NewProject();
            var changes = 0;
            BoardEventArgs last = null;
            project.BoardsChanged += (s, e) => { changes++; last = e; };

            var board = project.AddBoard();
            Assert.Same(board, last.Board);
            Assert.False(last.Removed);
            board.Name = "Second";
            Assert.Equal(new[] { "Main", "Second" }, project.Boards.Select(b => b.Name));

            project.RemoveBoard(board);
            Assert.True(last.Removed);
            // Only AddBoard and RemoveBoard raised the event; had the rename in between raised
            // one, the count would be 3.
            Assert.Equal(2, changes);
            Assert.Equal(new[] { "Main" }, project.Boards.Select(b => b.Name));

            // A blank board name and an empty project name are both refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => project.Boards[0].Name = " ");
            Assert.Throws<ArgumentException>(() => project.Name = "");
        }

        [Fact]
        public void ToolboxOffersTheBlocksOfTheEngineByCategory()
        {
            var clike = App.NewProject().BlockFactory.AvailableBlocks;
            var ruby = App.NewProject("Ruby").BlockFactory.AvailableBlocks;

            // Every offered type is a concrete IBlock implementation, so any toolbox entry can be
            // created.
            Assert.All(clike, t => Assert.True(!t.IsAbstract && typeof(IBlock).IsAssignableFrom(t)));
            Assert.Contains(typeof(Add), clike);
            Assert.Contains(typeof(LogicalNegate), clike);
            // The Ruby list leaves out math blocks such as Add and Negate but keeps Script; in all
            // it holds eight types fewer.
            Assert.DoesNotContain(typeof(Add), ruby);
            Assert.DoesNotContain(typeof(Negate), ruby);
            Assert.Contains(typeof(Script), ruby);
            Assert.Equal(clike.Length - 8, ruby.Length);

            // Categorize returns pairs of category name and type array; the sizes add up to the
            // whole list, so no type is left out.
            var categories = BlocksCategorizer.Categorize(clike);
            Assert.Equal(new[] { "Base", "Basic", "Ways" }, categories.Select(c => c.Item1).OrderBy(c => c));
            Assert.Contains(typeof(Subtract), categories.Single(c => c.Item1 == "Basic").Item2);
            Assert.Contains(typeof(Cross), categories.Single(c => c.Item1 == "Ways").Item2);
            Assert.Equal(clike.Length, categories.Sum(c => c.Item2.Length));
        }

        [Fact]
        public void PluginIsLoadedFromItsFolderWithWhatItNeeds()
        {
            // The plugin must be loaded from the configured file itself, and the libraries it
            // needs must sit in the same folder.
            Assert.Equal(App.PluginFile, App.Plugin.Location);
            var folder = Path.GetDirectoryName(App.PluginFile);
            foreach (var dependency in new[] { "Irony.dll", "IronRuby.dll", "Microsoft.Scripting.dll", "Microsoft.Dynamic.dll" })
                Assert.True(File.Exists(Path.Combine(folder, dependency)), dependency);
            // The Ruby engine part resolved through a fresh kernel comes from that same plugin
            // assembly.
            Assert.Equal(App.Plugin, App.Part(App.CreateKernel(), "Ruby").Assembly);
        }
    }
}
