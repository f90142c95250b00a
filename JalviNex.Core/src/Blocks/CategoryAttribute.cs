/*
 * Tags a block class with a category name. GetCategory reads the name back and also looks through
 * base classes, so Add reports the Basic category set on its abstract base.
 */
using System;
using System.Reflection;

namespace JalviNex.Core.Blocks
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class CategoryAttribute : Attribute
    {
        private readonly string _Category = string.Empty;

        public string Category => _Category;

        public CategoryAttribute(string category)
        {
            _Category = category;
        }

        public static string GetCategory(Type type)
        {
            var categoryAttribute = type.GetCustomAttribute<CategoryAttribute>();

            if (categoryAttribute != null)
                return categoryAttribute.Category;

            // Types without the attribute fall under Uncategorized.
            return Categories.Uncategorized;
        }
    }
}
