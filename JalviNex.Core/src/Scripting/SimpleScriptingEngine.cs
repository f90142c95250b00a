using JalviNex.Core.Utilities;
using MetroLog;
using System.Collections.Generic;
using System.Reflection;

namespace JalviNex.Core.Scripting
{
    /// <summary>
    /// A scripting engine that keeps its own variables, constants and functions, leaving only the
    /// language itself to the derived engine. Variables live in a stack of scopes: a name is looked
    /// up in the current scope, then in the outermost one, then among the constants; it is created
    /// in the current scope.
    /// </summary>
    public abstract class SimpleScriptingEngine : BaseScriptingEngine
    {
        private readonly ILogger Logger;
        private readonly Dictionary<string, Function> BuiltInFunctions = new Dictionary<string, Function>();
        private readonly Dictionary<string, Variable> Constants = new Dictionary<string, Variable>();
        private readonly List<Dictionary<string, Variable>> Scopes = new List<Dictionary<string, Variable>>();

        /// <param name="includeStandardLibrary">Calls <see cref="BaseScriptingEngine.AddStandardLibrary"/>.</param>
        protected SimpleScriptingEngine(Project project, bool includeStandardLibrary, ILogger logger) : base(project)
        {
            Logger = logger;
            if (includeStandardLibrary)
                AddStandardLibrary();
        }

        /// <summary>
        /// Starts over with one empty scope and the user functions the boards define now; built-in
        /// functions and constants stay.
        /// </summary>
        public override void Prepare()
        {
            LoadUserDefinedFunctions();
            Scopes.Clear();
            PushNewScope();
            Logger.Debug("Prepared with {0} user functions.", UserFunctions.Count);
        }

        public override void Finish()
        {
            UserFunctions.Clear();
            Scopes.Clear();
        }

        public override void PushNewScope()
        {
            Scopes.Add(new Dictionary<string, Variable>());
        }

        public override void PopScope()
        {
            Scopes.RemoveAt(Scopes.Count - 1);
        }

        /// <summary>
        /// A later function of the same name replaces the earlier one.
        /// </summary>
        public override void AddBuiltInFunction(MethodInfo method, string customName = null)
        {
            var name = customName ?? method.Name;
            BuiltInFunctions[name] = new Function(name, method);
        }

        public override void AddConstant(string name, object value)
        {
            Constants[name] = new VariableWithValue(name, value, true);
        }

        /// <summary>
        /// User functions come before built-in ones of the same name.
        /// </summary>
        public override Function GetFunction(string name)
        {
            Function function;
            if (UserFunctions.TryGetValue(name, out function) || BuiltInFunctions.TryGetValue(name, out function))
                return function;
            return null;
        }

        /// <summary>
        /// Only built-in functions run here; a user function runs through its blocks.
        /// </summary>
        public override DynamicValue CallFunction(Function function, params DynamicValue[] parameters)
        {
            try
            {
                return new DynamicValue(function.Method.CallMethod(parameters));
            }
            catch (TargetInvocationException ex)
            {
                throw new ScriptException(ex.InnerException.Message, ex.InnerException);
            }
        }

        public override Variable GetVariable(string name)
        {
            Variable variable;
            if (Scopes.Count > 0 && (Scopes[Scopes.Count - 1].TryGetValue(name, out variable) || Scopes[0].TryGetValue(name, out variable)))
                return variable;
            Constants.TryGetValue(name, out variable);
            return variable;
        }

        /// <summary>
        /// A name that is neither in the current scope nor a constant becomes a new variable of the
        /// current scope, so a function's parameters and assignments stay its own.
        /// </summary>
        public override Variable GetOrCreateVariable(string name)
        {
            Variable variable;
            if (!Scopes[Scopes.Count - 1].TryGetValue(name, out variable) && !Constants.TryGetValue(name, out variable))
            {
                variable = new VariableWithValue(name, null);
                Scopes[Scopes.Count - 1].Add(name, variable);
            }
            return variable;
        }
    }
}
