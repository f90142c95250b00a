/*
 * Runs the C-like language by parsing text with the Irony grammar into a ProgramAst, attaching
 * this engine to it and evaluating it. Variable lookup recognises two array forms. A name ending
 * in "[]" becomes an append target over the list stored under the bare name. A name that parses as
 * a single array access becomes an item variable. Every other name falls through to the base
 * engine.
 */
using JalviNex.Core;
using JalviNex.Core.Scripting;
using JalviNex.Core.Utilities;
using Irony.Ast;
using Irony.Parsing;
using MetroLog;
using System;
using System.Collections.Generic;

namespace JalviNex.ScriptingEngines.CLike
{
    [Name("pl", "Dialekt C", // Polish
        "en-US", "C dialect")]
    public sealed class CLikeEngine : SimpleScriptingEngine
    {
        private static readonly ILogger DefaultLogger = LogManagerFactory.DefaultLogManager.GetLogger("Scripting.CLikeEngine", null);
        private readonly Grammar Grammar;
        private readonly Parser Parser;

        public CLikeEngine(Project project) : base(project, true, DefaultLogger)
        {
            Grammar = new Grammar();
            Parser = new Parser(Grammar);

            // Add built-in functions.
            this.AddFunctionsAndConstantsFrom<CLikeBuiltIns>();
        }

        public override Variable GetOrCreateVariable(string name)
        {
            name = name.Trim();

            // Special case for arrays variables.
            if (name.EndsWith("]"))
            {
                // For "arr[2]" this yields "arr[2", and for "arr[]" it yields "arr[", which the
                // next check trims down to "arr".
                var declaration = name.Remove(name.Length - 1).Trim();

                // The variable is going to be an append variable, e.g. arr[].
                if (declaration.EndsWith("["))
                {
                    declaration = declaration.Remove(declaration.Length - 1).Trim();
                    var variable = base.GetOrCreateVariable(declaration);

                    // A non-array value in the base variable is replaced by an empty list,
                    // discarding the old value, so the append wrapper always has a list to hold.
                    if (!variable.Value.IsArray)
                    {
                        variable.Value = new DynamicValue(new List<DynamicValue>());
                    }

                    return new AppendArrayVariable(name, (List<DynamicValue>)variable.Value.Value);
                }

                // The whole name is parsed as a program; a name that fails to parse throws
                // ScriptException from CreateProgram instead of falling back to a plain variable.
                var program = this.CreateProgram(name);

                if (program.Statements.Length == 1 &&
                    program.Statements[0] is ArrayAccessAst)
                {
                    return new ArrayItemVariable(name, (ArrayAccessAst)program.Statements[0]);
                }
            }

            return base.GetOrCreateVariable(name);
        }

        public override DynamicValue Evaluate(string expression)
        {
            expression = expression.Trim();

            // Blank input yields a null-wrapped value without running the parser.
            if (string.IsNullOrWhiteSpace(expression)) return new DynamicValue(null);

            var program = this.CreateProgram(expression);

            try
            {
                return program.Evaluate();
            }
            catch (ScriptException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ScriptException(e.Message, e);
            }
        }

        private ProgramAst CreateProgram(string expression)
        {
            var tree = this.Parser.Parse(expression);

            if (tree.HasErrors())
            {
                throw new ScriptException(Messages.CLike_CannotParseExpression);
            }

            // The engine must be attached to the root before evaluation, because nodes expose it
            // through IAstNode.ScriptingEngine.
            var program = tree.Root.AstNode as ProgramAst;
            program.ScriptingEngine = this;

            return program;
        }
    }
}
