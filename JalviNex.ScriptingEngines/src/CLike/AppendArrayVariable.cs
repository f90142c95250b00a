using JalviNex.Core;
using JalviNex.Core.Utilities;
using System.Collections.Generic;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// A variable used to reference some array with the purpose of appending new items to it. You cannot use
    /// this variable as a normal variable. This kind of variable is used so you can append items to arrays
    /// like the following:
    /// <code>
    /// var arr[]
    /// arr[] = 1; # The returned variable of "arr[]" is AppendArrayVariable.
    /// </code>
    /// </summary>
    internal sealed class AppendArrayVariable : Variable
    {
        private readonly List<DynamicValue> Items;

        /// <summary>
        /// When getting its value, it throws an exception.
        /// </summary>
        /// <exception cref="ScriptException">This variable is not useful as a normal variable.</exception>
        public override DynamicValue Value 
        { 
            get { throw new ScriptException(Messages.CLike_AppendArrayInvalidUsage); }
            set { Items.Add(value ?? new DynamicValue(null)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppendArrayVariable"/> class.
        /// </summary>
        /// <param name="name">The name of the new variable.</param>
        /// <param name="items">The list containing the items of the array.</param>
        public AppendArrayVariable(string name, List<DynamicValue> items) : base(name, false) 
        {
            Items = items;
        }
    }
}
