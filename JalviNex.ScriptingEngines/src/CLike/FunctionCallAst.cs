/*
 * Calls a named built-in function through the scripting engine, passing the argument values
 * evaluated from the argument list child.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;
using FLib;
using Irony.Ast;
using Irony.Parsing;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// AST node to represent a function call.
    /// </summary>
    public class FunctionCallAst : BaseAst, IEvaluate
    {
        private IdentifierAst Identifier;
        private ArgListAst Arguments;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);

            this.Identifier = this.GetChild<IdentifierAst>(0);
            this.Arguments = this.GetChild<ArgListAst>(1);
        }



        public DynamicValue Evaluate()
        {
            Function function = this.ScriptingEngine.GetFunction(this.Identifier.Name);

            if (function == null)
            {
                throw new ScriptException(Messages.CLike_FunctionDoesNotExist.FormatWith(this.Identifier.Name));
            }

            // A function that is found but is not built in is rejected, so only built-ins can run
            // from this node.
            if (!function.IsBuiltIn)
            {
                throw new ScriptException(Messages.CLike_CannotCallUserDefinedFunction.FormatWith(this.Identifier.Name));
            }



            // Arguments are evaluated only after both checks pass, in source order, and the
            // engine's result becomes this node's value.
            return this.ScriptingEngine.CallFunction(function, this.Arguments.Evaluate());
        }
    }
}
