/*
 * Straight pass-through blocks. Vertical accepts only neighbours one away in Y, Horizontal only
 * neighbours one away in X, and both continue flow in the direction it arrived.
 */
namespace JalviNex.Core.Blocks.Ways
{
    [Category(Categories.Ways)]
    public sealed class Vertical : BaseBlock
    {
        public override bool CanEnterFrom(Point previousPosition)
        {
            var dist = (Location.Position - previousPosition).Abs();
            return dist.X == 0 && dist.Y == 1;
        }
        public override LogicState Run(Point previousPosition)
        {
            // Direction is this position minus the previous one, so entering (2,5) from (2,4)
            // leads on to (2,6).
            var direction = Location.Position - previousPosition;

            return new LogicState(Location + direction, LogicAction.MoveNext);
        }
    }

    [Category(Categories.Ways)]
    public sealed class Horizontal : BaseBlock
    {
        public override bool CanEnterFrom(Point previousPosition)
        {
            var dist = (Location.Position - previousPosition).Abs();
            return dist.X == 1 && dist.Y == 0;
        }
        public override LogicState Run(Point previousPosition)
        {
            var direction = Location.Position - previousPosition;

            return new LogicState(Location + direction, LogicAction.MoveNext);
        }
    }
}
