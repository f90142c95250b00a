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
        /// <see cref="BlockInformationAttribute" />.
        /// </summary>
        public const String Uncategorized = "Uncategorized";

        /// <summary>
        /// 'Base' category for - you guessed it - basic blocks: "Start" and "Finish".
        /// </summary>
        public const String Basic = "Basic";

        /// <summary>
        /// Category blocks redirecting the control flow: "Arrows", "If" and "While".
        /// </summary>
        public const String Ways = "Ways";

        /// <summary>
        /// Blocks which take no parameters and follow a simple and predictable 
        /// paths: "Assign", "Comment" and other basic actions.
        /// </summary>
        public const String Fundamental = "Base";
    }
}
