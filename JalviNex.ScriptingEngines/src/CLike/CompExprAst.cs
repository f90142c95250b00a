/*
 * Compares two operands numerically after converting both to double, taking the operator token
 * from the middle child at init.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;
using System;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent a comparison expression.
    /// </summary>
    public class CompExprAst : BaseAst, IEvaluate
    {
        /// <summary>
        /// Tolerance used only by == and !=.
        /// </summary>
        private const double Epsilon = 0.00001;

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
        /// Evaluates operands of this comparison expression and returns the result of the expression.
        /// </summary>
        /// <returns></returns>
        public DynamicValue Evaluate()
        {
            // Both operands are evaluated, left first, before the operator is looked at.
            double arg1 = this.Arg1.Evaluate().GetAs<double>();
            double arg2 = this.Arg2.Evaluate().GetAs<double>();

            switch (this.Op)
            {
                // Equality holds within the tolerance: 1 and 1.000005 differ by 0.000005, so ==
                // yields true.
                case "==": return new DynamicValue(Math.Abs(arg1 - arg2) <= Epsilon);
                case "!=": return new DynamicValue(Math.Abs(arg1 - arg2) >  Epsilon);
                // The ordering operators compare exactly, so 1 < 1.000005 is also true while ==
                // reports the two as equal.
                case "<":  return new DynamicValue(arg1 <  arg2);
                case ">":  return new DynamicValue(arg1 >  arg2);
                case "<=": return new DynamicValue(arg1 <= arg2);
                case ">=": return new DynamicValue(arg1 >= arg2);
                // An unrecognised operator yields false.
                default:   return new DynamicValue(false);
            }
        }
    }
}
