/*
 * Appends one evaluated value to the end of an existing script array: the named variable is
 * resolved through the scripting engine, must hold an array, and its underlying list is extended
 * in place.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;
using FLib;
using Irony.Ast;
using Irony.Parsing;
using System.Collections.Generic;

namespace JalviNex.ScriptingEngines.CLike
{
    public class AppendArrayAst : BaseAst, IEvaluate
    {
        private IdentifierAst Identifier;
        private IEvaluate Value;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);

            this.Identifier = this.GetChild<IdentifierAst>(0);
            this.Value = this.GetChild<IEvaluate>(1);
        }

        public DynamicValue Evaluate()
        {
            Variable variable = this.ScriptingEngine.GetVariable(this.Identifier.Name);

            if (variable == null)
            {
                throw new ScriptException(Messages.CLike_VariableDoesNotExist.FormatWith(this.Identifier.Name));
            }

            if (!variable.Value.IsArray)
            {
                throw new ScriptException(Messages.CLike_VariableIsNotArray.FormatWith(variable.Name));
            }

            List<DynamicValue> array = (List<DynamicValue>)variable.Value.Value;

            // The value expression runs only after both checks pass; the list grows in place and
            // the variable's own array value is returned.
            array.Add(this.Value.Evaluate());

            return variable.Value;
        }
    }
}
