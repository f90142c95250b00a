/*
 * End block: entered only from the cell with the same X and a Y one lower, and its Run names its
 * own location instead of a neighbour.
 */
namespace JalviNex.Core.Blocks
{
    [Category(Categories.Fundamental)]
    public sealed class Finish : BaseBlock
    {
        public override bool CanEnterFrom(Point previousPosition) =>
            Location.Position.X == previousPosition.X && Location.Position.Y - 1 == previousPosition.Y;
        public override LogicState Run(Point previousPosition) => new LogicState(Location, LogicAction.MoveNext);
    }
}
