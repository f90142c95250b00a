/*
 * Branch block: it evaluates Expression and sends flow to the neighbour with X one lower when the
 * result is truthy, or X one higher otherwise.
 */
using JalviNex.Core.Utilities;
using FLib;

namespace JalviNex.Core.Blocks
{
    [Category(Categories.Fundamental)]
    public sealed class Condition : BaseBlock
    {
        public string Expression { get; set; }

        public override bool CanEnterFrom(Point previousPosition) =>
            Location.Position.X == previousPosition.X && Location.Position.Y - 1 == previousPosition.Y;
        public override LogicState Run(Point previousPosition)
        {
            DynamicValue value = null;

            // A null Expression is evaluated as an empty string; only ScriptException becomes a
            // message.
            try { value = Project.ScriptingEngine.Evaluate(Expression ?? string.Empty); }
            catch (ScriptException ex) { return new LogicState(Messages.Blocks_CannotEvaluateExpression.FormatWith(ex.Message)); }

            var result = false;
            bool tmpBool; long tmpInt; double tmpReal; string tmpStr;

            // Tries bool, then long (non-zero), then double (non-zero), then string (not blank); a
            // value matching none stays false, so 0 and " " both lead to X+1.
            if (value.TryGetAs(out tmpBool))
                result = tmpBool;
            else if (value.TryGetAs(out tmpInt))
                result = tmpInt != 0;
            else if (value.TryGetAs(out tmpReal))
                result = tmpReal != 0;
            else if (value.TryGetAs(out tmpStr))
                result = !string.IsNullOrWhiteSpace(tmpStr);

            return new LogicState(Location + new Point(result ? -1 : 1, 0), LogicAction.MoveNext);
        }
    }
}
