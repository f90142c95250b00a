using JalviNex.Core;
using System;
using System.Reflection;

namespace JalviNex.Core.Composition
{
    /// <summary>
    /// Parts of the application visible to it: plugins, runners, engines and blocks.
    /// </summary>
    public interface IApplicationParts
    {
        /// <summary>
        /// Gets a list of all loaded plugins.
        /// </summary>
        /// <value>
        /// The plugins.
        /// </value>
        Assembly[] LoadedPlugins { get; }

        /// <summary>
        /// Gets a list of all visible runners.
        /// </summary>
        /// <value>
        /// The runners.
        /// </value>
        Type[] Runners { get; }

        /// <summary>
        /// Gets a list of all visible scripting engines.
        /// </summary>
        /// <value>
        /// The scripting engines.
        /// </value>
        Type[] ScriptingEngines { get; }

        /// <summary>
        /// Gets a list of all visible blocks and theirs metadata.
        /// </summary>
        BlockTypeInformation[] Blocks { get; }
    }
}
