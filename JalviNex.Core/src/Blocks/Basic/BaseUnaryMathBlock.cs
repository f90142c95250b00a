/*
 * Single-operand blocks that evaluate one expression, transform it and store the result in a named
 * script variable. Run checks StoreVariable, evaluates Expression, then passes the value to the
 * Operation delegate each subclass sets in its constructor. Errors come back as a LogicState with
 * a message, and success moves flow one cell along +Y.
 */
using JalviNex.Core.Scripting;
using JalviNex.Core.Utilities;
using FLib;
using System;

namespace JalviNex.Core.Blocks.Basic
{
    [Category(Categories.Basic)]
    [BlockConditions(Engines = new[] { typeof(SimpleScriptingEngine) })]
    public abstract class BaseUnaryMathBlock : BaseBlock
    {
        private string _Expression = string.Empty;
        private string _StoreVariable = string.Empty;

        protected Func<DynamicValue, object> Operation;

        public string Expression
        {
            get { return _Expression; }
            set
            {
                if (value != _Expression)
                {
                    _Expression = value;
                    RaisePropertyChanged();
                }
            }
        }
        public string StoreVariable
        {
            get { return _StoreVariable; }
            set
            {
                if (value != _StoreVariable)
                {
                    _StoreVariable = value;
                    RaisePropertyChanged();
                }
            }
        }

        public override bool CanEnterFrom(Point previousPosition)
        {
            return Location.Position.X == previousPosition.X && Location.Position.Y - 1 == previousPosition.Y;
        }

        public override LogicState Run(Point previousPosition)
        {
            if (string.IsNullOrEmpty(StoreVariable))
                return new LogicState(Messages.BasicBlocks_StoreVariableMissing);

            DynamicValue v = null;

            // Unlike the two-operand blocks, an empty Expression is not rejected; it goes to the
            // engine as is, and only ScriptException is caught.
            try { v = Project.ScriptingEngine.Evaluate(Expression); }
            catch (ScriptException ex) { return new LogicState(Messages.ExpresionEvaluationError.FormatWith(ex.Message)); }

            var variable = Project.ScriptingEngine.GetOrCreateVariable(StoreVariable);

            // The variable is written only if Operation returns; an exception, such as the
            // integers-only ones below, becomes the returned message.
            try { variable.Value = new DynamicValue(Operation(v)); }
            catch (Exception ex) { return new LogicState(ex.Message); }

            return new LogicState(Location + new Point(0, 1), LogicAction.MoveNext);
        }
    }

    public sealed class Decrement : BaseUnaryMathBlock
    {
        public Decrement()
        {
            // Works only on values readable as long, so 5 becomes 4; anything else throws.
            Operation = v =>
            {
                long ll;

                if (v.TryGetAs(out ll))
                    return ll -= 1;

                throw new Exception(Messages.BasicBlocks_DecrementIntegersOnly);
            };
        }
    }

    public sealed class Increment : BaseUnaryMathBlock
    {
        public Increment()
        {
            // Same rule as Decrement, so 5 becomes 6.
            Operation = v =>
            {
                long ll;

                if (v.TryGetAs(out ll))
                    return ll += 1;

                throw new Exception(Messages.BasicBlocks_IncrementIntegersOnly);
            };
        }
    }

    public sealed class LogicalNegate : BaseUnaryMathBlock
    {
        public LogicalNegate()
        {
            // A bool is flipped, and a long counts as true when non-zero, so 0 gives true and 7
            // gives false; anything else throws.
            Operation = v =>
            {
                long ll;
                bool bb;

                if (v.TryGetAs(out bb))
                    return !bb;

                if (v.TryGetAs(out ll))
                    return ll == 0;

                throw new Exception(Messages.BasicBlocks_LogicalNegateInvalidExpression);
            };
        }
    }

    public sealed class Negate : BaseUnaryMathBlock
    {
        public Negate()
        {
            // Double is tried before long, so any value readable as double comes back as a double;
            // the long branch serves only values that fail the double reading.
            Operation = v =>
            {
                long ll;
                double dd;

                if (v.TryGetAs(out dd))
                    return -dd;

                if (v.TryGetAs(out ll))
                    return -ll;

                throw new Exception(Messages.BasicBlocks_NegateNonNumeric);
            };
        }
    }
}
