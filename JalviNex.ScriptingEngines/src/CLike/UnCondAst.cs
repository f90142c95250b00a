using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent an unary conditional expression.
    /// </summary>
    public class UnCondAst : BaseAst, IEvaluate
    {
        private string Op = string.Empty;
        private IEvaluate Arg;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);

            this.Op = (string)this.ChildNodes[0].Token.Value;
            this.Arg = this.GetChild<IEvaluate>(1);
        }

        /// <summary>
        /// Evaluates the operand of the unary expression and returns the result.
        /// </summary>
        /// <returns></returns>
        public DynamicValue Evaluate()
        {
            bool arg = this.Arg.Evaluate().GetAs<bool>();

            switch (this.Op)
            {
                case "!": return new DynamicValue(!arg);
                default: return new DynamicValue(arg);
            }
        }
    }
}
