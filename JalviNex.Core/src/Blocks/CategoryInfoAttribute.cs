/*
 * Repeatable assembly-level attribute that gives a category name a Priority, -1 by default, and a
 * table of translations.
 */
using System;
using System.Collections.Generic;

namespace JalviNex.Core.Blocks
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = true, AllowMultiple = true)]
    public sealed class CategoryInfoAttribute : Attribute
    {
        private readonly string _Category = string.Empty;
        private readonly Dictionary<string, string> _Translations = new Dictionary<string, string>();
        private int _Priority = -1;
    
        public string Category => _Category;
        public IReadOnlyDictionary<string, string> Translations => _Translations;
        public int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        public CategoryInfoAttribute(string category, params string[] translations)
        {
            _Category = category;

            // Translations arrive as alternating key and value, so ("EN", "Ways") stores key "en"
            // with value "Ways"; the count must be even, and two keys equal after lowercasing make
            // Add throw.
            for (int i = 0; i < translations.Length; i += 2)
                _Translations.Add(translations[i].ToLower(), translations[i + 1]);
        }
    }
}
