using JalviNex.Core;
using JalviNex.Core.Utilities;
using FLib;
using Irony.Ast;
using Irony.Parsing;
using System.Linq;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent an entire program. The program is composed by a non-empty sequence of
    /// statements.
    /// </summary>
    public class ProgramAst : IEvaluate
    {
        public IEvaluate[] Statements { get; private set; }


        public IAstNode Parent { get; set; }


        public IScriptingEngine ScriptingEngine { get; set; }



        public void Init(AstContext context, ParseTreeNode parseNode)
        {
            this.Statements = parseNode.ChildNodes.Select(n => n.AstNode).Cast<IEvaluate>().ToArray();

            this.Statements.Cast<IAstNode>().ForEach(s => s.Parent = this);
        }

        /// <summary>
        /// Evaluates this AST node by evaluating each AST node in <see cref="ProgramAst.Statements"/>.
        /// </summary>
        /// <returns>The result of the evaluation of the last statement.</returns>
        public DynamicValue Evaluate()
        {
            for (int i = 0; i < this.Statements.Length - 1; i++)
            {
                this.Statements[i].Evaluate();
            }

            return this.Statements[this.Statements.Length - 1].Evaluate();
        }
    }
}
