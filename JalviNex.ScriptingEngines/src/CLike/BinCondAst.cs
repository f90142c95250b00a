using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent a binary conditional expression.
    /// </summary>
    public class BinCondAst : BaseAst, IEvaluate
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
        /// Evaluates operands of this binary conditional expression and returns the result of the expression.
        /// The right operand is evaluated only when the left one does not decide the result.
        /// </summary>
        /// <returns></returns>
        public DynamicValue Evaluate()
        {
            bool arg1 = this.Arg1.Evaluate().GetAs<bool>();

            switch (this.Op)
            {
                case "&&": return new DynamicValue(arg1 ? this.Arg2.Evaluate().GetAs<bool>() : false);
                case "||": return new DynamicValue(arg1 ? true : this.Arg2.Evaluate().GetAs<bool>());
                default:   return new DynamicValue(false);
            }
        }
    }
}
