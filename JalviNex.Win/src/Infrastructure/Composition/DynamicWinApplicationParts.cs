using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FLib;
using JalviNex.Core.Composition;
using JalviNex.Win.BlockViews;

namespace JalviNex.Win.Infrastructure.Composition
{
    /// <summary>
    /// Adds to the parts found in the assemblies the block views and block configs, by the block
    /// types their attributes name, and the dialogs.
    /// </summary>
    public sealed class DynamicWinApplicationParts : DynamicApplicationParts, IWinApplicationParts
    {
        public IReadOnlyDictionary<Type, Type> BlockViews { get; }

        public IReadOnlyDictionary<Type, Type> BlockConfigs { get; }

        public Type[] Dialogs { get; }

        public DynamicWinApplicationParts(Assembly[] assemblies) : base(assemblies)
        {
            var types = assemblies.SelectMany(a => a.GetExportedTypes()).Where(t => t.IsPublic && !t.IsAbstract).ToArray();

            // ToDictionary throws if two views, or two configs, name the same block type.
            BlockViews = types
                .Where(t => t.Implements(typeof(IBlockView)))
                .SelectMany(v => BlockViewAttribute.GetBlockTypes(v).Select(b => Tuple.Create(b, v)))
                .ToDictionary(p => p.Item1, p => p.Item2);
            BlockConfigs = types
                .Where(t => t.Implements(typeof(IBlockConfig)))
                .SelectMany(c => BlockConfigAttribute.GetBlockTypes(c).Select(b => Tuple.Create(b, c)))
                .ToDictionary(p => p.Item1, p => p.Item2);
            Dialogs = types.Where(t => t.Implements(typeof(IDialog))).ToArray();
        }
    }
}
