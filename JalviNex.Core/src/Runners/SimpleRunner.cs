using MetroLog;

namespace JalviNex.Core.Runners
{
    /// <summary>
    /// Runs a project block by block, as <see cref="DefaultRunner"/> does.
    /// </summary>
    public sealed class SimpleRunner : DefaultRunner
    {
        private static readonly ILogger DefaultLogger = LogManagerFactory.DefaultLogManager.GetLogger("Core.SimpleRunner");

        public SimpleRunner(Project project) : base(project, DefaultLogger)
        {
        }
    }
}
