/*
 * Corner blocks joining two neighbouring sides: each subclass sets two entrance offsets relative
 * to the block, and flow entering through one leaves through the other.
 */
namespace JalviNex.Core.Blocks.Ways
{
    [Category(Categories.Ways)]
    public abstract class BaseTurn : BaseBlock
    {
        protected Point FirstEntrance;
        protected Point SecondEntrance;

        public override bool CanEnterFrom(Point previousPosition)
        {
            var offset = previousPosition - Location.Position;

            return offset == FirstEntrance || offset == SecondEntrance;
        }

        public override LogicState Run(Point previousPosition)
        {
            var offset = previousPosition - Location.Position;

            // Entry through SecondEntrance, or any other offset, exits through FirstEntrance; a
            // TopLeftTurn at (5,5) entered from (5,4) has offset (0,-1), matches FirstEntrance,
            // and leaves for (4,5).
            return new LogicState(Location + (offset == FirstEntrance ? SecondEntrance : FirstEntrance), LogicAction.MoveNext);
        }
    }

    public sealed class TopLeftTurn : BaseTurn
    {
        public TopLeftTurn()
        {
            // The two sides are the neighbour with Y one lower and the neighbour with X one lower.
            FirstEntrance = new Point(0, -1);
            SecondEntrance = new Point(-1, 0);
        }
    }

    public sealed class TopRightTurn : BaseTurn
    {
        public TopRightTurn()
        {
            FirstEntrance = new Point(0, -1);
            SecondEntrance = new Point(1, 0);
        }
    }

    public sealed class BottomLeftTurn : BaseTurn
    {
        public BottomLeftTurn()
        {
            FirstEntrance = new Point(0, 1);
            SecondEntrance = new Point(-1, 0);
        }
    }

    public sealed class BottomRightTurn : BaseTurn
    {
        public BottomRightTurn()
        {
            FirstEntrance = new Point(0, 1);
            SecondEntrance = new Point(1, 0);
        }
    }
}
