/*
 * Hosts IronRuby as a scripting engine. The constructor creates the engine, exposes a shared
 * built-ins collection as the global 'BuiltIns', and sets the search path to library folders
 * beside the assembly. Prepare must run before evaluation or variable access, because it pushes
 * the first scope that those calls read with Peek. Finish clears user functions and scopes.
 * Variables are wrappers that read and write one scope by name, and calling script functions from
 * the host throws.
 */
using JalviNex.Core;
using JalviNex.Core.Scripting;
using JalviNex.Core.Utilities;
using FLib;
using MetroLog;
using Microsoft.Scripting.Hosting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace JalviNex.ScriptingEngines.DLR
{
    public sealed class Ruby : BaseScriptingEngine
    {
        private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("ScriptingEngines.Ruby", null);
        private const string LibDir = "StdLib";

        private bool Running;
        private readonly ScriptEngine Engine;
        /// <summary>
        /// The innermost scope is on top. The stack is empty before Prepare and after Finish, and
        /// Peek then throws InvalidOperationException.
        /// </summary>
        private readonly Stack<ScriptScope> Scopes = new Stack<ScriptScope>();
        private readonly BuiltInsCollection BuiltIns = new BuiltInsCollection();

        public Ruby(Project project) : base(project)
        {
            Engine = IronRuby.Ruby.CreateEngine();
            // AddBuiltInFunction adds methods to this same collection instance after it has been
            // registered.
            Engine.Runtime.Globals.SetVariable("BuiltIns", BuiltIns);
            ConfigureLibraries();
            AddStandardLibrary();
        }

        public override void Prepare()
        {
            base.LoadUserDefinedFunctions();
            Engine.Runtime.IO.RedirectToConsole();
            Scopes.Push(Engine.CreateScope());
            Running = true;
        }

        public override void Finish()
        {
            UserFunctions.Clear();
            Scopes.Clear();
            Running = false;
        }

        public override void PushNewScope()
        {
            Scopes.Push(Engine.CreateScope());
        }

        public override void PopScope()
        {
            // Popping the scope pushed by Prepare leaves Evaluate and variable creation without a
            // scope until another push.
            Scopes.Pop();
        }

        public override void AddBuiltInFunction(MethodInfo method, string customName = null)
        {
            Logger.Info("Adding built-in function '{0}'.", customName ?? method.Name);
            // When a custom name is given, it replaces the method's own name.
            BuiltIns.AddMethod(customName ?? method.Name, method);
        }

        public override void AddConstant(string name, object value)
        {
            Logger.Info("Adding constant '{0}'.", name);
            // Constants are stored as runtime globals, not in a scope, so Finish does not clear
            // them.
            Engine.Runtime.Globals.SetVariable(name, value);
        }

        public override Function GetFunction(string name)
        {
            Function function = null;
            // Only user-defined functions are searched; an unknown name returns null.
            UserFunctions.TryGetValue(name, out function);
            return function;
        }

        public override DynamicValue CallFunction(Function function, params DynamicValue[] parameters)
        {
            throw new ScriptException(Messages.DLR_CallingFunctionsIsNotSupported);
        }

        public override Variable GetVariable(string name)
        {
            // This lookup never reports a missing variable: any non-blank name yields a wrapper,
            // whether or not the script defined it.
            return GetOrCreateVariable(name);
        }

        public override Variable GetOrCreateVariable(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;

            // The wrapper keeps the scope that is innermost now, so later pushes or pops do not
            // change which scope it reads and writes.
            return new RubyVariable(name, Engine, Scopes.Peek());
        }

        public override DynamicValue Evaluate(string expression)
        {
            object result = null;

            try
            {
                // Any failure, including an empty scope stack, is rethrown as ScriptException with
                // the original as the inner exception.
                result = Engine.Execute(expression, Scopes.Peek());
            }
            catch (Exception e)
            {
                throw new ScriptException(e.Message, e);
            }

            return new DynamicValue(result);
        }

        private void ConfigureLibraries()
        {
            // The library root is the StdLib folder beside this assembly's file.
            var libRoot = Path.Combine(Path.GetDirectoryName(typeof(Ruby).Assembly.Location), LibDir);
            var paths = new List<string>();
            ListLibDirectory(libRoot, paths);
            Engine.SetSearchPaths(paths);
        }

        private static void ListLibDirectory(string directory, List<string> list)
        {
            try
            {
                var files = Directory.GetFiles(directory);

                // A folder holding files is added and not searched further, while folders holding
                // only subfolders are descended. E.g. StdLib/a/b with files is added, but StdLib
                // and StdLib/a are not.
                if (files.Length == 0)
                {
                    var subdirectories = Directory.GetDirectories(directory);

                    foreach (var subdirectory in subdirectories)
                    {
                        ListLibDirectory(subdirectory, list);
                    }
                }
                else
                {
                    Logger.Debug("Adding '{0}' to search path.", directory);
                    list.Add(directory);
                }
            }
            catch (Exception e)
            {
                // Each call catches its own failure, so one unreadable folder is logged and
                // skipped without stopping the scan of its siblings.
                Logger.Warn("Cannot check '{0}' for libraries.".FormatWith(directory), e);
            }
        }
    }
}
