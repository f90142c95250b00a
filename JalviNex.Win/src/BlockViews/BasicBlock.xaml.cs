/*
 * Draws one tile for the eight arithmetic and negation blocks, showing a formula symbol chosen by
 * the current block type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalviNex.Core.Blocks.Basic;

namespace JalviNex.Win.BlockViews
{
    /// <summary>
    /// Interaction logic for BasicBlock.xaml
    /// </summary>
    [BlockView(typeof(Add), typeof(Subtract), typeof(Multiply), typeof(Divide),
               typeof(Decrement), typeof(Increment), typeof(LogicalNegate), typeof(Negate))]
    public partial class BasicBlock : BaseBlockView
    {
        /// <summary>
        /// The keys must cover every type in the BlockView attribute; for example, BlockType
        /// Increment shows "++a".
        /// </summary>
        static readonly Dictionary<Type, string> SymbolBindings = new Dictionary<Type, string>
        {
            { typeof(Add),           "a + b" },
            { typeof(Subtract),      "a - b" },
            { typeof(Multiply),      "a * b" },
            { typeof(Divide),        "a / b" },
            { typeof(Decrement),     "--a" },
            { typeof(Increment),     "++a" },
            { typeof(LogicalNegate), "!a" },
            { typeof(Negate),        "-a" },
        };

        public BasicBlock()
        {
            InitializeComponent();
        }

        protected override void AdjustBlock()
        {
            // The indexer throws for any type that is not a key, including null, so BlockType must
            // be set before Block on this view.
            SymbolText.Text = SymbolBindings[BlockType];
        }
    }
}
