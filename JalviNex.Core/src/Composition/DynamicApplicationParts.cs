/*
 * Discovers plugin types by reflection: for each given assembly it takes the exported types and
 * sorts the public, concrete ones into runner types, scripting engine types and block types,
 * depending on whether they implement IRunner, IScriptingEngine or IBlock. Block types also carry
 * the engines and runners named by a BlockConditionsAttribute, if one is present. The results are
 * fixed arrays built once in the constructor and exposed through IApplicationParts.
 */
using JalviNex.Core.Blocks;
using FLib;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JalviNex.Core.Composition
{
    public class DynamicApplicationParts : IApplicationParts
    {
        private readonly Assembly[] _LoadedPlugins;

        public Assembly[] LoadedPlugins
        {
            get
            {
                return this._LoadedPlugins;
            }
        }
        private readonly Type[] _Runners;
        private readonly Type[] _ScriptingEngines;
        private readonly BlockTypeInformation[] _Blocks;

        public Type[] Runners
        {
            get
            {
                return this._Runners;
            }
        }

        public Type[] ScriptingEngines
        {
            get
            {
                return this._ScriptingEngines;
            }
        }

        public BlockTypeInformation[] Blocks
        {
            get
            {
                return this._Blocks;
            }
        }

        public DynamicApplicationParts(Assembly[] assemblies)
        {
            this._LoadedPlugins = assemblies;
            IEnumerable<Type> runners = Enumerable.Empty<Type>();
            IEnumerable<Type> engines = Enumerable.Empty<Type>();
            IEnumerable<BlockTypeInformation> blocks = Enumerable.Empty<BlockTypeInformation>();

            foreach(Assembly assembly in assemblies)
            {
                Type[] types = assembly.GetExportedTypes();

                // Type.IsPublic is false for nested types, so public nested classes are not picked
                // up; a type that implements more than one of these interfaces appears in each
                // matching list.
                runners = runners.Concat(types.Where(t => t.IsPublic && !t.IsAbstract && t.Implements(typeof(IRunner))));
                engines = engines.Concat(types.Where(t => t.IsPublic && !t.IsAbstract && t.Implements(typeof(IScriptingEngine))));
                blocks = blocks.Concat(
                    types
                    .Where(t => t.IsPublic && !t.IsAbstract && t.Implements(typeof(IBlock)))
                    .Select(t =>
                    {
                        // Inherited attributes count, so a block type without its own
                        // BlockConditionsAttribute uses its base class's conditions; with none at
                        // all, both arrays end up empty.
                        BlockConditionsAttribute conditions = t.GetCustomAttribute<BlockConditionsAttribute>(true);
                        if(conditions != null)
                        {
                            return new BlockTypeInformation(t, conditions.Engines, conditions.Runners);
                        }
                        return new BlockTypeInformation(t, null, null);
                    })
                );
            }
            // The concatenated queries are deferred and run here, once, so the filters and
            // attribute reads all happen at this point.
            this._Runners = runners.ToArray();
            this._ScriptingEngines = engines.ToArray();
            this._Blocks = blocks.ToArray();
        }
    }
}
