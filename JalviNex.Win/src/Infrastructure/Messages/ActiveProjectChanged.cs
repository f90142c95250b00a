/*
 * Immutable record of a switch of active project: the previous and the new Project are captured
 * once in the constructor and read back through getter-only properties.
 */
using JalviNex.Core;


namespace JalviNex.Win.Infrastructure.Messages
{
    public sealed class ActiveProjectChanged
    {
        private readonly Project _OldProject;
        public Project OldProject
        {
            get
            {
                return _OldProject;
            }
        }

        private readonly Project _NewProject;
        public Project NewProject
        {
            get
            {
                return _NewProject;
            }
        }

        /// <summary>
        /// Values are stored as given; neither argument is checked for null.
        /// </summary>
        public ActiveProjectChanged(Project oldProject, Project newProject)
        {
            _OldProject = oldProject;
            _NewProject = newProject;
        }
    }
}
