using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace JalviNex.Core
{
    /// <summary>
    /// A function scripts and blocks can call: built in, backed by a static method, or defined by
    /// the user with a FunctionDefinition block at Location.
    /// </summary>
    public sealed class Function
    {
        public String Name { get; }
        public IReadOnlyList<String> Parameters { get; }
        public Location Location { get; }

        /// <summary>
        /// The static method of a built-in function; null for a user-defined one.
        /// </summary>
        internal MethodInfo Method { get; }

        public Boolean IsBuiltIn
        {
            get { return Method != null; }
        }

        public Function(String name, IReadOnlyList<String> parameters, Location location)
        {
            Name = name;
            Parameters = parameters;
            Location = location;
        }

        internal Function(String name, MethodInfo method)
        {
            Name = name;
            Method = method;
            Parameters = Array.ConvertAll(method.GetParameters(), p => p.Name);
            Location = Location.Invalid;
        }

        /// <summary>
        /// Letter or underscore first, then letters, digits or underscores, case-insensitive.
        /// </summary>
        public static readonly Regex ValidNameRegex = new Regex(@"^[a-z_][a-z0-9_]*$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    }
}
