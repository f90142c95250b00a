/*
 * Groups block types into titled, ordered categories. Categories are declared by
 * CategoryInfoAttribute on each distinct assembly that holds a block. Each block then joins the
 * list for its own category. A category that a block names but no assembly declares gets a default
 * info with no translations. Empty categories are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalviNex.Core;
using JalviNex.Core.Blocks;

namespace JalviNex.Win.Infrastructure
{
    public static class BlocksCategorizer
    {
        /// <summary>
        /// Returns the categorized blocks.
        /// </summary>
        public static Tuple<string, Type[]>[] Categorize(Type[] blocks)
        {
            // ToDictionary throws if two of these assemblies declare the same category key.
            var dict = blocks
                .Select(b => b.Assembly).Distinct()
                .SelectMany(a => a.GetCustomAttributes<CategoryInfoAttribute>())
                .Select(c => Tuple.Create(c, new List<Type>()))
                .ToDictionary(c => c.Item1.Category);

            foreach (var block in blocks)
            {
                var cat = CategoryAttribute.GetCategory(block);

                Tuple<CategoryInfoAttribute, List<Type>> pair;
                // Undeclared categories are created here, so no block is ever dropped.
                if (!dict.TryGetValue(cat, out pair))
                    dict.Add(cat, pair = Tuple.Create(new CategoryInfoAttribute(cat, new string[0]), new List<Type>()));

                pair.Item2.Add(block);
            }

            // Negative priorities sort after all others: -1 maps to int.MaxValue - 1 and -2 to
            // int.MaxValue - 2, so -1 ends up last. Non-negative values keep their own order.
            return dict.Values
                .Where(c => c.Item2.Count > 0)
                .OrderBy(c => c.Item1.Priority < 0 ? int.MaxValue + c.Item1.Priority : c.Item1.Priority)
                .Select(c => Tuple.Create(c.Item1.Translations.GetTranslation(c.Item1.Category), c.Item2.ToArray())).ToArray();
        }
    }
}
