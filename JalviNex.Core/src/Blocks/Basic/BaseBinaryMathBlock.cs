/*
 * Arithmetic blocks that evaluate two expressions, combine them and store the result in a named
 * script variable. The base Run checks that StoreVariable and both operands are set, evaluates
 * left then right through the project's scripting engine, and passes both values to the Operation
 * delegate that each subclass sets in its constructor. Any failure becomes a LogicState carrying a
 * message. Success moves flow one cell along +Y. The base's category and engine attributes are
 * inheritable, so every subclass carries them.
 */
using JalviNex.Core.Scripting;
using JalviNex.Core.Utilities;
using FLib;
using System;

namespace JalviNex.Core.Blocks.Basic
{
    [Category(Categories.Basic)]
    [BlockConditions(Engines = new[] { typeof(SimpleScriptingEngine) })]
    public abstract class BaseBinaryMathBlock : BaseBlock
    {
        private string _LeftExpression = string.Empty;
        private string _RightExpression = string.Empty;
        private string _StoreVariable = string.Empty;

        // Returns a plain object that Run wraps in a new DynamicValue; unsupported operands are
        // signalled by throwing.
        protected Func<DynamicValue, DynamicValue, object> Operation;

        public string LeftExpression
        {
            get { return _LeftExpression; }
            set
            {
                if (value != _LeftExpression)
                {
                    _LeftExpression = value;
                    RaisePropertyChanged();
                }
            }
        }
        public string RightExpression
        {
            get { return _RightExpression; }
            set
            {
                if (value != _RightExpression)
                {
                    _RightExpression = value;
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

        // Flow may only arrive from the cell with the same X and a Y one lower.
        public override bool CanEnterFrom(Point previousPosition)
        {
            return Location.Position.X == previousPosition.X && Location.Position.Y - 1 == previousPosition.Y;
        }

        public override LogicState Run(Point previousPosition)
        {
            if (string.IsNullOrEmpty(StoreVariable))
                return new LogicState(Messages.BasicBlocks_StoreVariableMissing);
            if (string.IsNullOrEmpty(LeftExpression) || string.IsNullOrEmpty(RightExpression))
                return new LogicState(Messages.BasicBlocks_MissingOperands);

            DynamicValue left = null, right = null;

            try
            {
                // Only ScriptException is caught here, and it becomes the error message; if the
                // left side fails, the right side is never evaluated.
                left = Project.ScriptingEngine.Evaluate(LeftExpression);
                right = Project.ScriptingEngine.Evaluate(RightExpression);
            }
            catch (ScriptException ex)
            {
                return new LogicState(Messages.ExpresionEvaluationError.FormatWith(ex.Message));
            }

            // The variable is fetched or created only after both operands evaluate, so a failed
            // evaluation creates nothing.
            var variable = Project.ScriptingEngine.GetOrCreateVariable(StoreVariable);

            // Any exception from Operation, including the unsupported-operand one, is returned as
            // its message, and the variable is not assigned.
            try { variable.Value = new DynamicValue(Operation(left, right)); }
            catch (Exception ex) { return new LogicState(ex.Message); }

            return new LogicState(Location + new Point(0, 1), LogicAction.MoveNext);
        }
    }

    public sealed class Add : BaseBinaryMathBlock
    {
        public Add()
        {
            // Tries the pair as long, then as double, then as string, and the first reading both
            // operands accept decides the result: 2 and 3 give the long 5, and string pairs are
            // concatenated.
            Operation = (l, r) =>
            {
                long ll, rr;

                if (l.TryGetAs(out ll) && r.TryGetAs(out rr))
                    return ll + rr;

                double dl, dr;

                if (l.TryGetAs(out dl) && r.TryGetAs(out dr))
                    return dl + dr;

                string sl, sr;

                if (l.TryGetAs(out sl) && r.TryGetAs(out sr))
                    return sl + sr;

                throw new Exception(Messages.BasicBlocks_OperandsNotSupported);
            };
        }
    }

    public sealed class Divide : BaseBinaryMathBlock
    {
        public Divide()
        {
            Operation = (l, r) =>
            {
                long ll, rr;

                // Long division truncates, so 7 and 2 give 3, and a zero long divisor throws,
                // which Run reports as a message; double division is used only when the long
                // reading fails.
                if (l.TryGetAs(out ll) && r.TryGetAs(out rr))
                    return ll / rr;

                double dl, dr;

                if (l.TryGetAs(out dl) && r.TryGetAs(out dr))
                    return dl / dr;

                throw new Exception(Messages.BasicBlocks_OperandsNotSupported);
            };
        }
    }

    public sealed class Multiply : BaseBinaryMathBlock
    {
        public Multiply()
        {
            Operation = (l, r) =>
            {
                long ll, rr;

                // Same long-then-double order as Add, but without the string case.
                if (l.TryGetAs(out ll) && r.TryGetAs(out rr))
                    return ll * rr;

                double dl, dr;

                if (l.TryGetAs(out dl) && r.TryGetAs(out dr))
                    return dl * dr;

                throw new Exception(Messages.BasicBlocks_OperandsNotSupported);
            };
        }
    }

    public sealed class Subtract : BaseBinaryMathBlock
    {
        public Subtract()
        {
            Operation = (l, r) =>
            {
                long ll, rr;

                // Subtracts right from left, long first then double; 2 and 5 give -3.
                if (l.TryGetAs(out ll) && r.TryGetAs(out rr))
                    return ll - rr;

                double dl, dr;

                if (l.TryGetAs(out dl) && r.TryGetAs(out dr))
                    return dl - dr;

                throw new Exception(Messages.BasicBlocks_OperandsNotSupported);
            };
        }
    }
}
