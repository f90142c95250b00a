using JalviNex.Core;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;
using System.Linq;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// AST node to represents a comma separated list of arguments for a function.
    /// </summary>
    public class ArgListAst : BaseAst
    {
        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);
        }

        public DynamicValue[] Evaluate()
        {
            return this.ChildNodes.Select(n => n.AstNode).Cast<IEvaluate>().Select(a => a.Evaluate()).ToArray();
        }
    }
}
