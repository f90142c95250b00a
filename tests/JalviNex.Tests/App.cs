using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JalviNex.Core;
using JalviNex.Core.Blocks;
using JalviNex.Core.Composition;
using Ninject;

namespace JalviNex.Tests
{
    /// <summary>
    /// The kernel as the app's Bootstrapper builds it: CoreModule over the Core assembly and the
    /// plug-in loaded from Plugins/JalviNex.ScriptingEngines/JalviNex.ScriptingEngines.dll.
    /// </summary>
    public static class App
    {
        public static readonly string PluginFile = Path.Combine(AppContext.BaseDirectory, "Plugins", "JalviNex.ScriptingEngines", "JalviNex.ScriptingEngines.dll");

        public static readonly Assembly Plugin = LoadPlugin();

        private static Assembly LoadPlugin()
        {
            var assembly = Assembly.LoadFrom(PluginFile);
            assembly.GetExportedTypes();
            return assembly;
        }

        public static IKernel CreateKernel()
        {
            var parts = new DynamicApplicationParts(new[] { typeof(CoreModule).Assembly, Plugin });
            return new StandardKernel(new CoreModule(parts));
        }

        public static Type Part(IKernel kernel, string name)
        {
            var parts = kernel.Get<IApplicationParts>();
            return parts.Runners.Concat(parts.ScriptingEngines).Single(t => t.Name == name);
        }

        /// <summary>
        /// A new project of the simple runner and the named engine, with one board.
        /// </summary>
        public static Project NewProject(string engine = "CLikeEngine")
        {
            var kernel = CreateKernel();
            var project = kernel.Get<IProjectFactory>().CreateProject(Part(kernel, "SimpleRunner"), Part(kernel, engine));
            project.Name = "Test";
            project.AddBoard().Name = "Main";
            return project;
        }

        /// <summary>
        /// Places a new block of the project on its first board.
        /// </summary>
        public static T Put<T>(this Project project, int x, int y, Action<T> setup = null) where T : IBlock
        {
            var block = project.BlockFactory.CreateBlock<T>();
            setup?.Invoke(block);
            project.Boards[0][new Point(x, y)] = block;
            return block;
        }

        /// <summary>
        /// Starts and steps until the runner stands on a Finish block, while the engine still
        /// holds the variables, or stops, or fails; gives the first error, if any.
        /// </summary>
        public static StepError RunToEnd(this Project project, List<Point> visited = null)
        {
            var error = project.Runner.Start();
            for (int i = 0; error == null && project.Runner.State == RunnerState.Running && i < 1000; i++)
            {
                if (project.Runner.CurrentLocation.GetBlock() is Finish)
                    break;
                visited?.Add(project.Runner.CurrentLocation.Position);
                error = project.Runner.Step();
            }
            return error;
        }

        public static object Value(this Project project, string variable)
        {
            return project.ScriptingEngine.GetVariable(variable).Value.Value;
        }
    }
}
