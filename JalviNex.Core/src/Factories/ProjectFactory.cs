using JalviNex.Core.Utilities;
using Ninject;
using Ninject.Parameters;
using Ninject.Syntax;
using System;

namespace JalviNex.Core.Factories
{
    /// <summary>
    /// Builds each project through Ninject in a scope of its own, choosing the runner and the
    /// scripting engine by the parameters CoreModule binds them with.
    /// </summary>
    public sealed class ProjectFactory : IProjectFactory
    {
        private readonly IResolutionRoot ResolutionRoot;

        public ProjectFactory(IResolutionRoot resolutionRoot)
        {
            this.ResolutionRoot = resolutionRoot;
        }

        public Project CreateProject(Type runner, Type engine)
        {
            // Inherited, so the requests for the project's runner and engine carry them too.
            return this.ResolutionRoot.Get<Project>(
                new Parameter(Consts.RunnerTypeParameterName, runner, true),
                new Parameter(Consts.ScriptingEngineParameterName, engine, true));
        }
    }
}
