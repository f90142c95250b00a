/*
 * Junction blocks where several incoming paths merge into one outgoing direction. Each subclass
 * sets three entrance offsets and one exit offset in its constructor, and any listed entrance
 * leads to the same exit.
 */
using FLib;
using System.Linq;

namespace JalviNex.Core.Blocks.Ways
{
    [Category(Categories.Ways)]
    public abstract class BaseCombined : BaseBlock
    {
        protected Point[] Entrances;
        protected Point Exit;

        /// <summary>
        /// Offsets are the previous position minus this block's position, so a block at (4,4)
        /// entered from (4,5) sees (0,1).
        /// </summary>
        public override bool CanEnterFrom(Point previousPosition) =>
            Entrances.Contains(previousPosition - Location.Position);
        /// <summary>
        /// The entry side is not consulted; whichever entrance was used, flow leaves through Exit.
        /// </summary>
        public override LogicState Run(Point previousPosition) => new LogicState(Location + Exit, LogicAction.MoveNext);
    }

    public sealed class CombinedAllToLeft : BaseCombined
    {
        public CombinedAllToLeft()
        {
            // The fourth side, (-1,0), is the exit, so it is not listed as an entrance.
            Entrances = new[]
            {
                new Point(0, 1),
                new Point(0, -1),
                new Point(1, 0)
            };
            Exit = new Point(-1, 0);
        }
    }

    public sealed class CombinedAllToRight : BaseCombined
    {
        public CombinedAllToRight()
        {
            Entrances = new[]
            {
                new Point(0, 1),
                new Point(0, -1),
                new Point(-1, 0)
            };
            Exit = new Point(1, 0);
        }
    }

    public sealed class CombinedAllToTop : BaseCombined
    {
        public CombinedAllToTop()
        {
            Entrances = new[]
            {
                new Point(0, 1),
                new Point(1, 0),
                new Point(-1, 0)
            };
            Exit = new Point(0, -1);
        }
    }

    public sealed class CombinedAllToBottom : BaseCombined
    {
        public CombinedAllToBottom()
        {
            Entrances = new[]
            {
                new Point(0, -1),
                new Point(1, 0),
                new Point(-1, 0)
            };
            Exit = new Point(0, 1);
        }
    }
}
