// Stand-in for IronRuby, which no package registry serves here. It is not IronRuby: a small Ruby
// subset (numbers, 'strings', true, false, nil, variables, assignment, arithmetic, comparisons,
// parentheses, several statements and Receiver.Name(args) calls) run by a DLR language context.
using System;
using System.Collections.Generic;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Runtime;

namespace IronRuby
{
    public static class Ruby
    {
        /// <summary>
        /// Creates an engine of a new runtime that knows the Ruby subset.
        /// </summary>
        public static ScriptEngine CreateEngine()
        {
            var setup = new ScriptRuntimeSetup();
            setup.LanguageSetups.Add(new LanguageSetup(typeof(Runtime.RubyContext).AssemblyQualifiedName, "IronRuby",
                new[] { "IronRuby", "Ruby", "rb" }, new[] { ".rb" }));
            return new ScriptRuntime(setup).GetEngine("Ruby");
        }
    }
}

namespace IronRuby.Runtime
{
    /// <summary>
    /// Compiles source units of the Ruby subset. Names are read from the scope the code runs in,
    /// then from the runtime's globals.
    /// </summary>
    public sealed class RubyContext : LanguageContext
    {
        public RubyContext(ScriptDomainManager manager, IDictionary<string, object> options) : base(manager) { }

        public override ScriptCode CompileSourceCode(SourceUnit sourceUnit, CompilerOptions options, ErrorSink errorSink)
        {
            return new RubyScriptCode(sourceUnit, new Parser(this, sourceUnit.GetCode()).ParseProgram());
        }

        /// <summary>
        /// The subset loads no libraries, so the paths are not kept.
        /// </summary>
        public override void SetSearchPaths(ICollection<string> paths) { }

        internal object GetVariable(Scope scope, string name)
        {
            object value;
            if (ScopeTryGetVariable(scope, name, out value) || ScopeTryGetVariable(DomainManager.Globals, name, out value))
                return value;
            throw new MissingMemberException("undefined local variable or method '" + name + "'");
        }

        private sealed class RubyScriptCode : ScriptCode
        {
            private readonly Func<Scope, object> Program;

            public RubyScriptCode(SourceUnit sourceUnit, Func<Scope, object> program) : base(sourceUnit)
            {
                Program = program;
            }

            public override object Run(Scope scope)
            {
                return Program(scope);
            }
        }
    }
}
