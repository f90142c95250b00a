/*
 * Crossing block: flow arriving from a side neighbour passes straight through and leaves on the
 * opposite side.
 */
namespace JalviNex.Core.Blocks.Ways
{
    [Category(Categories.Ways)]
    public sealed class Cross : BaseBlock
    {
        public override bool CanEnterFrom(Point previousPosition)
        {
            var dist = (Location.Position - previousPosition).Abs();
            return dist.X != dist.Y && (dist.X == 1 || dist.Y == 1);
        }
        public override LogicState Run(Point previousPosition)
        {
            // Entering (3,3) from (2,3) gives direction (1,0), so flow goes on to (4,3); a
            // diagonal neighbour such as (2,2) is refused.
            var direction = Location.Position - previousPosition;

            return new LogicState(Location + direction, LogicAction.MoveNext);
        }
    }
}
