using JalviNex.Core;
using FLib;
using Irony.Ast;
using Irony.Parsing;
using System.Linq;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// Serves as the base implementation of the <see cref="IAstNode" /> interface.
    /// </summary>
    public abstract class BaseAst : IAstNode
    {
        /// <summary>
        /// Gets the nodes of the parse tree representing this AST node.
        /// </summary>
        /// <value>The node.</value>
        protected ParseTreeNodeList ChildNodes { get; private set; }


        /// <summary>
        /// Gets or sets the parent of the AST node.
        /// </summary>
        /// <value>The parent.</value>
        public IAstNode Parent { get; set; }

        /// <summary>
        /// Gets the scripting engine of the AST node.
        /// </summary>
        /// <value>The scripting engine.</value>
        public IScriptingEngine ScriptingEngine { get { return Parent.ScriptingEngine; } }


        /// <summary>
        /// Called by Irony when the walkers complete initialization of the node.
        /// </summary>
        /// <param name="context">The AST context.</param>
        /// <param name="parseNode">The node in the parse tree.</param>
        public virtual void Init(AstContext context, ParseTreeNode parseNode)
        {
            this.ChildNodes = parseNode.ChildNodes;

            this.ChildNodes.Where(n => n.AstNode is IAstNode).Select(n => (IAstNode)n.AstNode).ForEach(n => n.Parent = this);
        }

        /// <summary>
        /// Gets the parsed child node located in <see cref="BaseAst.ChildNodes"/> at the specified index.
        /// </summary>
        /// <typeparam name="T">The type of the AST node retrived.</typeparam>
        /// <param name="idx">The index of the AST node retrived.</param>
        /// <returns>The AST node located in the specified index.</returns>
        protected T GetChild<T>(int idx) { return (T)ChildNodes[idx].AstNode; }
    }
}
