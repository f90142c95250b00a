using JalviNex.Core.Blocks;
using JalviNex.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JalviNex.Core.Scripting
{
    /// <summary>
    /// Common base of scripting engines: the project they serve and the functions its
    /// FunctionDefinition blocks define.
    /// </summary>
    public abstract class BaseScriptingEngine : IScriptingEngine
    {
        protected readonly Project Project;

        /// <summary>
        /// User-defined functions by name, filled by <see cref="LoadUserDefinedFunctions"/>.
        /// </summary>
        protected readonly Dictionary<string, Function> UserFunctions = new Dictionary<string, Function>();

        protected BaseScriptingEngine(Project project)
        {
            Project = project;
        }

        /// <summary>
        /// Gives scripts the functions and constants of <see cref="SSEBuiltIns"/> and the math
        /// library.
        /// </summary>
        protected void AddStandardLibrary()
        {
            SSEBuiltIns.InternalInitialize();
            this.AddFunctionsAndConstantsFrom<SSEBuiltIns>();
            this.AddMathLibrary();
        }

        /// <summary>
        /// Reads the FunctionDefinition blocks of all boards. A name that is defined twice throws
        /// with the location of the offending block.
        /// </summary>
        protected void LoadUserDefinedFunctions()
        {
            UserFunctions.Clear();
            foreach (var board in Project.Boards)
            {
                foreach (var definition in board.FindAll<FunctionDefinition>())
                {
                    if (UserFunctions.ContainsKey(definition.Name))
                        throw new UserDefinedFunctionException(definition.Location, Messages.Scripting_FunctionAlreadyDefined.FormatWith(definition.Name));

                    UserFunctions.Add(definition.Name, new Function(definition.Name, definition.Parameters, definition.Location));
                }
            }
        }

        public abstract void Prepare();
        public abstract void Finish();
        public abstract void PushNewScope();
        public abstract void PopScope();
        public abstract void AddBuiltInFunction(MethodInfo method, String customName = null);
        public abstract void AddConstant(String name, Object value);
        public abstract Function GetFunction(String name);
        public abstract DynamicValue CallFunction(Function function, params DynamicValue[] parameters);
        public abstract Variable GetVariable(String name);
        public abstract Variable GetOrCreateVariable(String name);
        public abstract DynamicValue Evaluate(String expression);
    }
}
