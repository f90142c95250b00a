using System;
using System.Collections.Generic;
using System.Reflection;

namespace JalviNex.Core
{
    /// <summary>
    /// The display name of a runner or scripting engine, in pairs of a language key and its text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class NameAttribute : Attribute
    {
        private readonly Dictionary<string, string> _Translations = new Dictionary<string, string>();

        public IReadOnlyDictionary<string, string> Translations => _Translations;

        /// <summary>
        /// Keys are lowercased, as in <see cref="Blocks.CategoryInfoAttribute"/>.
        /// </summary>
        public NameAttribute(params string[] translations)
        {
            for (int i = 0; i < translations.Length; i += 2)
                _Translations.Add(translations[i].ToLower(), translations[i + 1]);
        }

        /// <summary>
        /// The name in the current UI culture; a type without the attribute goes by its own name.
        /// </summary>
        public static string GetName(Type type)
        {
            var nameAttribute = type.GetCustomAttribute<NameAttribute>();

            if (nameAttribute == null)
                return type.Name;

            return nameAttribute.Translations.GetTranslation(type.Name);
        }
    }
}
