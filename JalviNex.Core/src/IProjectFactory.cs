using System;

namespace JalviNex.Core
{
    /// <summary>
    /// Factory responsible to create new projects with.
    /// </summary>
    public interface IProjectFactory
    {
        /// <summary>
        /// Creates a new project.
        /// </summary>
        /// <param name="runner">The running engine to associate the project with.</param>
        /// <param name="engine">The scripting engine to associate the project with.</param>
        /// <returns>New and prepared project instance.</returns>
        Project CreateProject(Type runner, Type engine);
    }
}
