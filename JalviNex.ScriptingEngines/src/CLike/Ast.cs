/*
 * Node contracts for the C-like syntax tree: a settable parent, the owning engine, and evaluation
 * to a DynamicValue.
 */
using JalviNex.Core;
using JalviNex.Core.Utilities;

namespace JalviNex.ScriptingEngines.CLike
{
    public interface IAstNode : Irony.Ast.IAstNodeInit
    {
        IAstNode Parent { get; set; }
        IScriptingEngine ScriptingEngine { get; }
    }

    public interface IEvaluate : IAstNode, Irony.Ast.IAstNodeInit
    {
        DynamicValue Evaluate();
    }
}
