/*
 * Runs free-form code through the scripting engine for its side effects, discarding the result,
 * then moves flow one cell along +Y.
 */
using JalviNex.Core.Utilities;
using FLib;

namespace JalviNex.Core.Blocks
{
    [Category(Categories.Fundamental)]
    public sealed class Script : BaseBlock
    {
        public string Code { get; set; }

        public override bool CanEnterFrom(Point previousPosition) =>
            Location.Position.X == previousPosition.X && Location.Position.Y - 1 == previousPosition.Y;
        public override LogicState Run(Point previousPosition)
        {
            // Null Code runs as an empty string; only ScriptException becomes an error message.
            try { Project.ScriptingEngine.Evaluate(Code ?? string.Empty); }
            catch (ScriptException ex) { return new LogicState(Messages.Blocks_CannotExecuteCode.FormatWith(ex.Message)); }

            return new LogicState(Location + new Point(0, 1), LogicAction.MoveNext);
        }
    }
}
