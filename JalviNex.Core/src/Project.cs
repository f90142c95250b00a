using FLib;
using Ninject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace JalviNex.Core
{
    /// <summary>
    /// A named set of boards run by one runner with one scripting engine. Ninject builds it in its
    /// own named scope, so the runner, the engine and the block factory injected here belong to this
    /// project alone.
    /// </summary>
    [DebuggerDisplay("Name = {Name,nq}, Boards = {Boards.Count}")]
    public sealed class Project : INotifyPropertyChanged
    {
        private String _Name = String.Empty;
        private readonly List<Board> _Boards = new List<Board>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after a board is added or removed.
        /// </summary>
        public event EventHandler<BoardEventArgs> BoardsChanged;

        public String Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                Validate.All(() => value, (Validator<String> v) => v.NotNullAndNotWhiteSpace());
                if(this._Name != value)
                {
                    this._Name = value;
                    PropertyChanged.Raise(this);
                }
            }
        }

        public IReadOnlyList<Board> Boards
        {
            get
            {
                return this._Boards;
            }
        }

        [Inject]
        public IRunner Runner { get; set; }

        [Inject]
        public IScriptingEngine ScriptingEngine { get; set; }

        [Inject]
        public IBlockFactory BlockFactory { get; set; }

        /// <summary>Adds a new, unnamed board.
        /// </summary>
        public Board AddBoard()
        {
            Board board = new Board(this);
            this._Boards.Add(board);
            this.BoardsChanged.Raise(this, new BoardEventArgs(board, false));
            return board;
        }

        public void RemoveBoard(Board board)
        {
            if(this._Boards.Remove(board))
            {
                this.BoardsChanged.Raise(this, new BoardEventArgs(board, true));
            }
        }
    }
}
