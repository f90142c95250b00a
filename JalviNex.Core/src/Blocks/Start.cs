/*
 * Entry block: it accepts flow from any side and always sends it one cell along +Y.
 */
namespace JalviNex.Core.Blocks
{
    [Category(Categories.Fundamental)]
    public sealed class Start : BaseBlock
    {
        public override bool CanEnterFrom(Point previousPosition) => true;
        public override LogicState Run(Point previousPosition) => new LogicState(Location + new Point(0, 1), LogicAction.MoveNext);
    }
}
