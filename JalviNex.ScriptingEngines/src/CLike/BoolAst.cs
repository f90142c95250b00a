using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent a boolean (true or false).
    /// </summary>
    public class BoolAst : BaseAst, IEvaluate
    {
        private DynamicValue Value;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            this.Value = new DynamicValue((string)parseNode.ChildNodes[0].Token.Value == "true");
        }

        public DynamicValue Evaluate() { return this.Value; }
    }
}
