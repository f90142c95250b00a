using System;
using System.Reflection;

namespace JalviNex.Win.BlockViews
{
    /// <summary>
    /// Names the block types a block view shows, as BlockConfigAttribute does for configs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BlockViewAttribute : Attribute
    {
        public Type[] BlockTypes { get; }

        public BlockViewAttribute(params Type[] blockTypes)
        {
            BlockTypes = blockTypes;
        }

        /// <summary>
        /// The block types declared on the view type; none without the attribute.
        /// </summary>
        public static Type[] GetBlockTypes(Type type)
        {
            return type.GetCustomAttribute<BlockViewAttribute>()?.BlockTypes ?? Type.EmptyTypes;
        }
    }
}
