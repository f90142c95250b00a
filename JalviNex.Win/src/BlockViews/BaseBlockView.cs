/*
 * Provides the common base for block tiles. Setting either the block or its type to a different
 * value reruns the AdjustBlock hook, so a subclass redraws from whatever both properties hold at
 * that moment. Assigning an equal value does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.BlockViews
{
    /// <summary>
    /// Represents a base for all block views. Exposes properties for block data and
    /// adjusts the visual representation when the block or its type changes.
    /// </summary>
    public abstract class BaseBlockView : UserControl, IBlockView
    {
        private Type _BlockType;
        /// <summary>
        /// Type of the current block. Must correspond to the block.
        /// </summary>
        public Type BlockType
        {
            get { return _BlockType; }
            set
            {
                if (_BlockType != value)
                {
                    _BlockType = value;
                    AdjustBlock();
                }
            }
        }

        private IBlock _Block;
        /// <summary>
        /// Block to be displayed in a view.
        /// </summary>
        public IBlock Block
        {
            get { return _Block; }
            set
            {
                // IBlock is compared by reference here, so assigning the same instance again skips
                // AdjustBlock even if that block's data has changed.
                if (_Block != value)
                {
                    _Block = value;
                    AdjustBlock();
                }
            }
        }

        /// <summary>
        /// Sets BlockView-specific visual data based on the type of the block.
        /// </summary>
        protected virtual void AdjustBlock() { }
    }
}
