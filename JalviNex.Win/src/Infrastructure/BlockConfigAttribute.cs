/*
 * Lets a config class declare the block types it uses, and reads that list back by reflection.
 * Because Inherited is false, a subclass without its own attribute yields no block types.
 */
using System;
using System.Reflection;

namespace JalviNex.Win.Infrastructure
{
    /// <summary>
    /// An attribute that provides custom blocks configurator with
    /// information about what is the block type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BlockConfigAttribute : Attribute
    {
        /// <summary>
        /// See <see cref="BlockTypes"/>.
        /// </summary>
        private readonly Type[] _BlockTypes;

        /// <summary>
        /// Gets the block types the config edits.
        /// </summary>
        public Type[] BlockTypes => _BlockTypes;

        /// <summary>
        /// Creates a new attribute.
        /// </summary>
        /// <param name="blockTypes">See <see cref="BlockTypes"/>.</param>
        public BlockConfigAttribute(params Type[] blockTypes)
        {
            // The array is stored as passed, so BlockTypes returns that same array to every
            // caller.
            _BlockTypes = blockTypes;
        }

        /// <summary>
        /// Returns the block types declared in specified config type.
        /// </summary>
        public static Type[] GetBlockTypes(Type type)
        {
            var attribute = type.GetCustomAttribute<BlockConfigAttribute>();
            // A type without the attribute gets Type.EmptyTypes instead of null, so callers can
            // enumerate the result directly.
            if (attribute == null) return Type.EmptyTypes;

            return attribute.BlockTypes;
        }
    }
}
