/*
 * Tests board editing through a fresh project from App.NewProject: undo and redo of placing,
 * replacing, removing and property edits, copy, cut and paste through BlocksCopyPasteManager, and
 * saving and opening through ProjectLoader. Each test builds its own project and kernel. The
 * history tests rely on a board keeping one ordered list of steps, where a new edit made after an
 * undo drops whatever could still be redone. The loader tests save into a MemoryStream and open a
 * new stream over the same bytes, so nothing but the written data carries over.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalviNex.Core;
using JalviNex.Core.Blocks;
using JalviNex.Core.Blocks.Basic;
using JalviNex.Core.Blocks.Ways;
using JalviNex.Win.Infrastructure;
using Ninject;
using Xunit;

namespace JalviNex.Tests
{
    public class EditingTests
    {
        [Fact]
        public void PlaceReplaceRemoveAndEditAreUndoneAndRedone()
        {
            var project = App.NewProject();
            var board = project.Boards[0];
            var at = new Point(2, 3);
            var start = project.Put<Start>(2, 3);
            var script = project.Put<Script>(2, 3);
            board.Remove(script);
            Assert.Null(board[at]);

            // Three steps were recorded: placing Start, replacing it with Script, and removing
            // Script. The first undo puts Script back at (2,3) with its position, the second
            // restores Start and leaves the replaced Script at Location.Invalid, and the third
            // empties the cell, after which there is nothing left to undo.
            Assert.True(board.History.Undo());
            Assert.Same(script, board[at]);
            Assert.Equal(at, script.Location.Position);
            Assert.True(board.History.Undo());
            Assert.Same(start, board[at]);
            Assert.Equal(Location.Invalid, script.Location);
            Assert.True(board.History.Undo());
            Assert.Null(board[at]);
            Assert.False(board.History.Undo());

            // Two redos repeat the placement and the replacement, which leaves Script at (2,3),
            // while the removal stays undone.
            Assert.True(board.History.Redo());
            Assert.True(board.History.Redo());
            Assert.Same(script, board[at]);

            // The edits made inside this scope count as one step once it is disposed, so a single
            // undo returns Code to null and a single redo sets it again.
            using (board.History.EditProperties(script))
            {
                script.Code = "x = 1";
            }
            board.History.Undo();
            Assert.Null(script.Code);
            board.History.Redo();
            Assert.Equal("x = 1", script.Code);
            // Redo fails because the property edit, made while the removal was still undone,
            // dropped that removal, so the edit is now the last step.
            Assert.False(board.History.Redo());
        }

        [Fact]
        public void NewEditAfterUndoDropsWhatCouldBeRedone()
        {
            var project = App.NewProject();
            var board = project.Boards[0];
            project.Put<Start>(0, 0);
            project.Put<Finish>(0, 1);
            board.History.Undo();
            project.Put<Script>(1, 1);

            // Undoing the Finish placement and then placing Script leaves two steps, Start and
            // Script; the Finish step is gone, so redo fails and (0,1) stays empty.
            Assert.Equal(2, board.History.Length);
            Assert.False(board.History.Redo());
            Assert.Null(board[new Point(0, 1)]);
        }

        [Fact]
        public void ReplacingManyUndoesAdditionsAndReplacementsAlike()
        {
            var project = App.NewProject();
            var board = project.Boards[0];
            var old = project.Put<Start>(0, 0);
            var blocks = new IBlock[] { project.BlockFactory.CreateBlock<Finish>(), project.BlockFactory.CreateBlock<Cross>() };
            // Blocks and points pair up by index: Finish replaces Start at (0,0) and Cross is
            // added at (5,5).
            board.Replace(blocks, new[] { new Point(0, 0), new Point(5, 5) });

            // One undo reverts the whole Replace call, both the replacement and the addition, so
            // only Start remains on the board.
            board.History.Undo();
            Assert.Same(old, board[new Point(0, 0)]);
            Assert.Null(board[new Point(5, 5)]);
            Assert.Single(board.Blocks);
            board.History.Redo();
            Assert.Same(blocks[1], board[new Point(5, 5)]);
        }

        [Fact]
        public void CopiedAndCutBlocksArePastedWithTheirPropertiesAndOffsets()
        {
            var project = App.NewProject();
            var board = project.Boards[0];
            // The loader comes from a separate kernel, yet the assertions below show that pasted
            // blocks belong to the project of the board they are pasted on.
            var manager = new BlocksCopyPasteManager(App.CreateKernel().Get<ProjectLoader>());
            var add = project.Put<Add>(1, 4, b => { b.LeftExpression = "a"; b.RightExpression = "2"; b.StoreVariable = "c"; });
            var script = project.Put<Script>(3, 2, b => b.Code = "a = 1");

            manager.Copy(new IBlock[] { add, script });
            // The copied blocks sit at (1,4) and (3,2), so the corner of their bounds is (1,2),
            // and that corner is mapped to (10,10): Add lands at (10,12) and Script at (12,10).
            manager.Paste(board, new Point(10, 10));
            var pastedAdd = Assert.IsType<Add>(board[new Point(10, 12)]);
            Assert.NotSame(add, pastedAdd);
            Assert.Equal(("a", "2", "c"), (pastedAdd.LeftExpression, pastedAdd.RightExpression, pastedAdd.StoreVariable));
            Assert.Same(project, pastedAdd.Project);
            Assert.Equal("a = 1", Assert.IsType<Script>(board[new Point(12, 10)]).Code);
            // A copy can be pasted only once, because CanPaste is false after this paste.
            Assert.False(manager.CanPaste);

            // Cut takes the blocks off the board at once. Pasting at (0,0) puts the same instances
            // back, not copies, at the same offsets: (0,2) and (2,0).
            manager.Cut(new IBlock[] { add, script });
            Assert.Null(board[new Point(1, 4)]);
            manager.Paste(board, new Point(0, 0));
            Assert.Same(add, board[new Point(0, 2)]);
            Assert.Same(script, board[new Point(2, 0)]);
        }

        [Fact]
        public void SavedProjectOpensTheSame()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            project.Put<Multiply>(0, 1, b => { b.LeftExpression = "2"; b.RightExpression = "3"; b.StoreVariable = "x"; });
            project.Put<FunctionDefinition>(4, 0, b => { b.Name = "f"; b.Parameters = new[] { "p", "q" }; });
            project.AddBoard().Name = "Other";
            project.Boards[1][new Point(7, 8)] = project.BlockFactory.CreateBlock<TopLeftTurn>();
            var loader = App.CreateKernel().Get<ProjectLoader>();

            var file = new MemoryStream();
            loader.Save(project, file);
            var loaded = loader.Load(new MemoryStream(file.ToArray()));

            Assert.Equal("Test", loaded.Name);
            Assert.Equal(project.Runner.GetType(), loaded.Runner.GetType());
            Assert.Equal(project.ScriptingEngine.GetType(), loaded.ScriptingEngine.GetType());
            Assert.Equal(new[] { "Main", "Other" }, loaded.Boards.Select(b => b.Name));
            var multiply = Assert.IsType<Multiply>(loaded.Boards[0][new Point(0, 1)]);
            Assert.Equal(("2", "3", "x"), (multiply.LeftExpression, multiply.RightExpression, multiply.StoreVariable));
            Assert.Same(loaded, multiply.Project);
            Assert.Equal(new[] { "p", "q" }, Assert.IsType<FunctionDefinition>(loaded.Boards[0][new Point(4, 0)]).Parameters);
            Assert.IsType<TopLeftTurn>(loaded.Boards[1][new Point(7, 8)]);
            // Opening a project records no undo steps.
            Assert.Equal(0, loaded.Boards[0].History.Length);
        }

        [Fact]
        public void FileWithoutProjectOpensAsNullAndInvalidProjectIsNotSaved()
        {
            var loader = App.CreateKernel().Get<ProjectLoader>();
            Assert.Null(loader.Load(new MemoryStream(Encoding.UTF8.GetBytes("{}"))));
            // Both a JSON object with no project and an empty stream give null rather than an
            // exception.
            Assert.Null(loader.Load(new MemoryStream()));

            var project = App.NewProject();
            project.AddBoard();
            var file = new MemoryStream();
            // The second board is left without a name, and Save throws before writing anything, so
            // the stream stays empty.
            Assert.Throws<ArgumentException>(() => loader.Save(project, file));
            Assert.Equal(0, file.Length);
        }

        [Fact]
        public void BlocksTheEngineDoesNotOfferAreNotOpened()
        {
            var loader = App.CreateKernel().Get<ProjectLoader>();
            var project = App.NewProject();
            project.Put<Negate>(0, 0);
            var file = new MemoryStream();
            loader.Save(project, file);
            // The saved text is edited so that the project names the DLR Ruby engine instead of
            // the C-like one, and Load must then throw InvalidDataException for the Negate block
            // instead of opening the project.
            var text = Encoding.UTF8.GetString(file.ToArray()).Replace("CLike.CLikeEngine", "DLR.Ruby");

            Assert.Throws<InvalidDataException>(() => loader.Load(new MemoryStream(Encoding.UTF8.GetBytes(text))));
        }
    }
}
