using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// AST node to represent an expression to assign the value of an expression to a variable.
    /// </summary>
    public class AssignmentStmtAst : BaseAst, IEvaluate
    {
        private IdentifierAst Target;
        private IEvaluate Expression;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);

            this.Target = this.GetChild<IdentifierAst>(0);
            this.Expression = this.GetChild<IEvaluate>(1);
        }

        /// <summary>
        /// Evaluates the associated expression, assign the value to the target, and returns the resulted value.
        /// </summary>
        /// <returns></returns>
        public DynamicValue Evaluate()
        {
            DynamicValue val = this.Expression.Evaluate();

            this.Target.SetValue(val);

            return val;
        }
    }
}
