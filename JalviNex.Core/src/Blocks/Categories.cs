using System;

namespace JalviNex.Core.Blocks
{
    /// <summary>
    /// Constants of well-defined (should not change) Category names.
    /// </summary>
    public static class Categories
    {
        /// <summary>
        /// 'Christening' category for blocks without an explicit declared category in
        /// <see cref="CategoryAttribute" />.
        /// </summary>
        public const String Uncategorized = "Uncategorized";

        /// <summary>
        /// 'Basic' category for the math blocks: "Add", "Negate", "Increment" and the others.
        /// </summary>
        public const String Basic = "Basic";

        /// <summary>
        /// Category of blocks redirecting the control flow: the straight ways, the turns, the combined
        /// ways and "Cross".
        /// </summary>
        public const String Ways = "Ways";

        /// <summary>
        /// 'Base' category for the blocks every program is made of: "Start", "Finish", "Condition",
        /// "Script" and the function blocks.
        /// </summary>
        public const String Fundamental = "Base";
    }
}
