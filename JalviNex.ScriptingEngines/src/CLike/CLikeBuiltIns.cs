using JalviNex.Core.Scripting;
using JalviNex.Core.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// Implements built in functions for the CLike scripting language.
    /// See <see cref="JalviNex.Core.Scripting.SSEBuiltIns" />.
    /// </summary>
    internal class CLikeBuiltIns
    {
        private CLikeBuiltIns() { }

        public static string ArrayToString(List<DynamicValue> array)
        {
            return "[" + string.Join(", ", array.Select(a => SSEBuiltIns.ToString(a))) + "]";
        }
        

        public static int ArrayLength(List<DynamicValue> array)
        {
            if (array == null) { return 0; }

            return array.Count;
        }
    }
}
