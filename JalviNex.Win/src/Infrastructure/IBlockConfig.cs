using JalviNex.Core;

namespace JalviNex.Win.Infrastructure
{
    /// <summary>
    /// A dialog that edits the blocks of the types its <see cref="BlockConfigAttribute"/> names.
    /// </summary>
    public interface IBlockConfig : IDialog
    {
        /// <summary>
        /// Fills the dialog from the block.
        /// </summary>
        void Prepare(IBlock block);

        /// <summary>
        /// Writes the dialog's values to the block.
        /// </summary>
        void Save(IBlock block);
    }
}
