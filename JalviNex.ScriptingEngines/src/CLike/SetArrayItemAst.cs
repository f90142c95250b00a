/*
 * Assigns a value to an existing array element and yields that value, so the assignment can itself
 * be used as an expression.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;
using System;

namespace JalviNex.ScriptingEngines.CLike
{
    public class SetArrayItemAst : BaseAst, IEvaluate
    {
        private ArrayAccessAst Array;
        private IEvaluate Value;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);

            this.Array = this.GetChild<ArrayAccessAst>(0);
            this.Value = GetChild<IEvaluate>(1);
        }

        public DynamicValue Evaluate()
        {
            // The right-hand side runs before the index expression, which SetElement evaluates
            // during its checks.
            DynamicValue value = this.Value.Evaluate();

            this.Array.SetElement(value);

            return value;
        }
    }
}
