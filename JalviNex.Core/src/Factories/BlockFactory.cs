using JalviNex.Core.Composition;
using Ninject;
using Ninject.Syntax;
using System;
using System.Linq;

namespace JalviNex.Core.Factories
{
    /// <summary>
    /// Creates the blocks of one project. The resolution root resolves within the project's scope,
    /// so each block gets this project injected.
    /// </summary>
    public sealed class BlockFactory : IBlockFactory
    {
        private readonly IApplicationParts AppParts;
        private readonly IResolutionRoot ResolutionRoot;
        private readonly Project Project;
        private Type[] _AvailableBlocks;

        public BlockFactory(IApplicationParts appParts, IResolutionRoot resolutionRoot, Project project)
        {
            this.AppParts = appParts;
            this.ResolutionRoot = resolutionRoot;
            this.Project = project;
        }

        /// <summary>
        /// A block whose conditions name runners or engines is offered only where the project's own
        /// derive from one of them. Read once the project has its runner and engine.
        /// </summary>
        public Type[] AvailableBlocks
        {
            get
            {
                if(this._AvailableBlocks == null)
                {
                    Type runner = this.Project.Runner.GetType();
                    Type engine = this.Project.ScriptingEngine.GetType();
                    this._AvailableBlocks = this.AppParts.Blocks
                        .Where(b => b.Runners.Length == 0 || b.Runners.Any(r => r.IsAssignableFrom(runner)))
                        .Where(b => b.Engines.Length == 0 || b.Engines.Any(e => e.IsAssignableFrom(engine)))
                        .Select(b => b.BlockType)
                        .ToArray();
                }
                return this._AvailableBlocks;
            }
        }

        public IBlock CreateBlock(Type type)
        {
            return (IBlock)this.ResolutionRoot.Get(type);
        }

        public T CreateBlock<T>() where T : IBlock
        {
            return (T)this.CreateBlock(typeof(T));
        }
    }
}
