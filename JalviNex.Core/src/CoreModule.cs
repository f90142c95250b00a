/*
 * Registers the core services with Ninject from the discovered application parts: fixed parts and
 * factories as singletons, plus one binding for each runner, scripting engine and block type
 * found. Project defines a named scope, so the block factory, runners and engines resolved within
 * one project's object graph share instances for that project.
 */
using JalviNex.Core.Blocks;
using JalviNex.Core.Composition;
using JalviNex.Core.Factories;
using JalviNex.Core.Utilities;
using Newtonsoft.Json;
using Ninject;
using Ninject.Extensions.NamedScope;
using Ninject.Modules;
using Ninject.Parameters;
using System;

namespace JalviNex.Core
{
    public sealed class CoreModule : NinjectModule
    {
        private readonly IApplicationParts AppParts;

        internal const String ProjectScope = "ProjectScope";

        public CoreModule(IApplicationParts parts)
        {
            this.AppParts = parts;
        }

        public override void Load()
        {
           
            this.Bind<IApplicationParts>().ToConstant(this.AppParts).InSingletonScope();
            this.Bind<Project>().ToSelf()
                .DefinesNamedSingletonScope(ProjectScope);
            this.Bind<IBlockFactory>().To<BlockFactory>().InNamedScope(ProjectScope);
            this.Bind<IProjectFactory>().To<ProjectFactory>().InSingletonScope();
            this.Bind<ProjectLoader>().ToSelf().InSingletonScope();

            foreach(Type runner in this.AppParts.Runners)
            {
                // Every runner type is bound to IRunner; the condition on the parameter named by
                // Consts.RunnerTypeParameterName, compared with this type, is what picks one
                // binding among them. Engines below follow the same pattern.
                this.Bind<IRunner>()
                    .To(runner)
                    .WhenParameterEquals(Consts.RunnerTypeParameterName, runner)
                    .InNamedScope(ProjectScope);
            }

            foreach(Type engine in this.AppParts.ScriptingEngines)
            {
                this.Bind<IScriptingEngine>()
                    .To(engine)
                    .WhenParameterEquals(Consts.ScriptingEngineParameterName, engine)
                    .InNamedScope(ProjectScope);
            }

            foreach(BlockTypeInformation block in this.AppParts.Blocks)
            {
                // Self-bound with Ninject's default transient scope, so each request creates a new
                // block.
                this.Bind(block.BlockType).ToSelf();
            }
        }
    }
}
