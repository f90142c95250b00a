using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent a string value.
    /// </summary>
    public class StringAst : BaseAst, IEvaluate
    {
        private DynamicValue Value;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            this.Value = new DynamicValue(parseNode.Token.Value);
        }

        public DynamicValue Evaluate() { return this.Value; }
    }
}
