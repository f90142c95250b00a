using System;

namespace JalviNex.Core
{
    /// <summary>
    /// Creates blocks.
    /// </summary>
    public interface IBlockFactory
    {
        /// <summary>
        /// Enumerates all know specific block types (of concrete, non abstract types).
        /// </summary>
        Type[] AvailableBlocks { get; }

        /// <summary>
        /// Creates an instance of the provided block.
        /// </summary>
        /// <param name="type">Concrete type of the block.</param>
        /// <returns>Initialized and configured block instance.</returns>
        IBlock CreateBlock(Type type);

        /// <summary>
        /// Creates an instance of the provided block.
        /// </summary>
        /// <typeparam name="T">Concrete type of the block.</typeparam>
        /// <returns>Initialized and configured block instance.</returns>
        T CreateBlock<T>() where T : IBlock;
    }
}
