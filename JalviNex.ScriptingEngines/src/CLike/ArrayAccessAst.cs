/*
 * Reads and writes one element of a script array named by a variable and an index expression. The
 * getter and the setter share one validation step. It resolves the variable, checks that it holds
 * an array and turns the index into an in-range int, so writes can only replace existing elements
 * and never grow the list.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;
using FLib;
using Irony.Ast;
using Irony.Parsing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalviNex.ScriptingEngines.CLike
{
    public class ArrayAccessAst : BaseAst, IEvaluate
    {
        private IdentifierAst Identifier;
        private IEvaluate Index;


        public override void Init(AstContext context, ParseTreeNode parseNode)
        {
            base.Init(context, parseNode);

            this.Identifier = this.GetChild<IdentifierAst>(0);
            this.Index = this.GetChild<IEvaluate>(1);
        }

        public DynamicValue Evaluate()
        {
            List<DynamicValue> array;
            int index;

            this.ConvertToArray(out array, out index);

            return array[index];
        }

        public void SetElement(DynamicValue value)
        {
            List<DynamicValue> array;
            int index;

            this.ConvertToArray(out array, out index);

            array[index] = value;
        }

        private void ConvertToArray(out List<DynamicValue> array, out int index)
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

            DynamicValue indexValue = this.Index.Evaluate();



            // The index must convert to an int and be non-negative; with three items, -1 fails
            // here and 3 fails the range check below.
            if (!indexValue.TryGetAs<int>(out index) || index < 0)
            {
                throw new ScriptException(Messages.CLike_NotValidIndex.FormatWith(indexValue.Value));
            }

            array = (List<DynamicValue>)variable.Value.Value;

            // An index equal to Count is rejected as well, so a write at Count throws instead of
            // adding an item.
            if (index >= array.Count)
            {
                throw new ScriptException(Messages.CLike_IndexIsOutOfRange.FormatWith(index, variable.Name));
            }
        }
    }
}
