/*
 * Builds an array literal: each child expression becomes one element, evaluated in order. Every
 * evaluation wraps a newly created list, so repeated evaluations never share one array.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;
using FLib;
using Irony.Ast;
using Irony.Parsing;
using System.Linq;

namespace JalviNex.ScriptingEngines.CLike
{
    public class ArrayCreationAst : BaseAst, IEvaluate
    {
        private IEvaluate[] Values;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            this.Values = parseNode.ChildNodes.Select(n => (IEvaluate)n.AstNode).ToArray();

            this.Values.ForEach(n => n.Parent = this);
        }

        public DynamicValue Evaluate()
        {
            return new DynamicValue(this.Values.Select(e => e.Evaluate()).ToList());
        }
    }
}
