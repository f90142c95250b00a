using JalviNex.Core;
using JalviNex.Core.Utilities;
using FLib;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// An AST node to represent an identifier for a variable.
    /// </summary>
    public class IdentifierAst : BaseAst, IEvaluate
    {
        public string Name { get; private set; }


        /// <summary>
        /// Initializes the AST node.
        /// </summary>
        /// <param name="context">The AST context.</param>
        /// <param name="parseNode">The parsed node.</param>
        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            this.Name = (string)parseNode.Token.Value;
        }


        /// <summary>
        /// Gets the value stored in the variablle represented by this AST node.
        /// </summary>
        /// <returns>The value of the variable.</returns>
        /// <exception cref="ScriptException">The variable represented by this node does not exist.</exception>
        public DynamicValue Evaluate()
        {
            Variable variable = this.ScriptingEngine.GetVariable(this.Name);

            if (variable == null)
            {
                throw new ScriptException(Messages.CLike_VariableDoesNotExist.FormatWith(this.Name));
            }

            return variable.Value;
        }

        /// <summary>
        /// Sets the value of the variable represented by this AST node.
        /// </summary>
        /// <param name="val">The value to set.</param>
        /// <exception cref="ScriptException">The variable represented by this node is read-only.</exception>
        public void SetValue(DynamicValue val)
        {
            Variable variable = this.ScriptingEngine.GetOrCreateVariable(this.Name);

            if (variable.ReadOnly) { throw new ScriptException(Messages.CLike_CannotAssignReadOnlyVariable); }

            variable.Value = val;
        }
    }
}
