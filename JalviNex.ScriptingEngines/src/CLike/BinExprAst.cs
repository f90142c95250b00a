/*
 * Evaluates an arithmetic or concatenation expression with two operands, taking the operator token
 * from the middle child at init.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent a binary expression.
    /// </summary>
    public class BinExprAst : BaseAst, IEvaluate
    {
        private string Op = string.Empty;
        private IEvaluate Arg1;
        private IEvaluate Arg2;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);

            this.Arg1 = this.GetChild<IEvaluate>(0);
            this.Op = (string)this.ChildNodes[1].Token.Value;
            this.Arg2 = this.GetChild<IEvaluate>(2);
        }

        /// <summary>
        /// Evaluates operands of this binary expression and returns the result.
        /// </summary>
        /// <returns></returns>
        public DynamicValue Evaluate()
        {
            // Both operands are always evaluated, left first, before the operator is inspected, so
            // nothing short-circuits here.
            DynamicValue arg1 = this.Arg1.Evaluate();
            DynamicValue arg2 = this.Arg2.Evaluate();

            // The dot operator joins the operands as strings; every other operator converts both
            // operands to double.
            if (this.Op == ".")
            {
                return new DynamicValue(arg1.GetAs<string>() + arg2.GetAs<string>());
            }

            double val1 = arg1.GetAs<double>();
            double val2 = arg2.GetAs<double>();

            switch (this.Op)
            {
                case "*": return new DynamicValue(val1 * val2);
                // This is double division: 7 / 2 gives 3.5, and a zero divisor yields infinity or
                // NaN rather than an exception.
                case "/": return new DynamicValue(val1 / val2);
                case "%": return new DynamicValue(val1 % val2);
                case "+": return new DynamicValue(val1 + val2);
                case "-": return new DynamicValue(val1 - val2);
                // An unrecognised operator yields 0.
                default:  return new DynamicValue(0d);
            }
        }
    }
}
