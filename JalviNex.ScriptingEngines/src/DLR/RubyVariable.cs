using JalviNex.Core;
using JalviNex.Core.Utilities;
using Microsoft.Scripting.Hosting;

namespace JalviNex.ScriptingEngines.DLR
{
    public sealed class RubyVariable : Variable
    {
        private readonly ScriptEngine Engine;
        private readonly ScriptScope Scope;

        public RubyVariable(string name, ScriptEngine engine, ScriptScope scope)
            : base(name, false)
        {
            Engine = engine;
            Scope = scope;
        }

        public override DynamicValue Value
        {
            get
            {
                // Reading runs the name as Ruby code, so an undefined name raises an error and a
                // method name is called.
                dynamic value = Engine.Execute(Name, Scope);
                return new DynamicValue(value);
            }
            set
            {
                // Writing sets the plain value, not its wrapper, in the captured scope only, not in the
                // globals.
                Scope.SetVariable(Name, value?.Value);
            }
        }
    }
}
