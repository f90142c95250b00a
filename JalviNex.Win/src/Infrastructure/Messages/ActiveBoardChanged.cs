/*
 * Immutable pair of boards, the one before and the one after a change of active board, fixed in
 * the constructor and exposed only through getters.
 */
namespace JalviNex.Win.Infrastructure.Messages
{
    public sealed class ActiveBoardChanged
    {
        private readonly JalviNex.Core.Board _OldBoard;
        public JalviNex.Core.Board OldBoard
        {
            get
            {
                return _OldBoard;
            }
        }

        private readonly JalviNex.Core.Board _NewBoard;
        public JalviNex.Core.Board NewBoard
        {
            get
            {
                return _NewBoard;
            }
        }

        /// <summary>
        /// Both arguments are stored as given with no null check, so either side may be null.
        /// </summary>
        public ActiveBoardChanged(JalviNex.Core.Board oldBoard, JalviNex.Core.Board newBoard)
        {
            _OldBoard = oldBoard;
            _NewBoard = newBoard;
        }
    }
}
