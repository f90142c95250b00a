using System;
using System.Collections.Generic;
using System.Linq;
using JalviNex.Core.Utilities;

namespace JalviNex.Core
{
    /// <summary>
    /// Extension and utility methods meant for JalviNex (internal) use.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Formats the string with the arguments in the current culture.
        /// </summary>
        public static String FormatWith(this String format, params Object[] args)
        {
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// Gets the block in the location.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns>Block in board's stated position.</returns>
        public static IBlock GetBlock(this Location location)
        {
            // Board indexing decides what happens for a position with no block; this extension
            // adds no checks.
            return location.Board[location.Position];
        }

        /// <summary>
        /// Validation to ensure that a variable name is valid. Can be null.
        /// </summary>
        /// <param name="validator">The validator.</param>
        /// <returns>Validator capable of validating if the provided name is a valid variable name.</returns>
        public static FLib.Validator<String> ValidOptionalVariableName(this FLib.Validator<String> validator)
        {
            // Null is rejected first; empty or whitespace is then accepted as "no name", and
            // anything else must match the variable name pattern.
            return FLib.CustomValidation.That<String>(FLib.NullEmptyValidation.NotNull<String>(validator),
                (v) => {
                    return String.IsNullOrWhiteSpace(v) || Variable.ValidNameRegex.IsMatch(v);
                }, Messages.Utilities_InvalidOptionalVariableName);
        }

        /// <summary>
        /// Validations to ensure that a variable name is valid. Cannot be null.
        /// </summary>
        /// <param name="validator">The validator.</param>
        /// <returns>Validator capable of validating if the provided name is a valid variable name.</returns>
        public static FLib.Validator<String> ValidVariableName(this FLib.Validator<String> validator)
        {
            // Empty strings are rejected by the NotNullAndNotEmpty step before the pattern is
            // tried.
            return FLib.CustomValidation.That<String>(FLib.NullEmptyValidation.NotNullAndNotEmpty<String>(validator),
                (v) => Variable.ValidNameRegex.IsMatch(v),
                Messages.Utilities_InvalidVariableName);
        }

        /// <summary>
        /// Validation to ensure that a function name is valid. Cannot be null.
        /// </summary>
        /// <param name="validator">The validator.</param>
        /// <returns>Validator capable of validating if the provided name is a valid function name.</returns>
        public static FLib.Validator<String> ValidFunctionName(this FLib.Validator<String> validator)
        {
            return FLib.CustomValidation.That<String>(FLib.NullEmptyValidation.NotNullAndNotEmpty<String>(validator),
                (v) => Function.ValidNameRegex.IsMatch(v),
                Messages.Utilities_InvalidFunctionName);
        }

        /// <summary>
        /// Validation to ensure that a function name is valid. Can be null.
        /// </summary>
        /// <param name="validator">The validator.</param>
        /// <returns>Validator capable of validating if the provided name is a valid function name.</returns>
        public static FLib.Validator<String> ValidOptionalFunctionName(this FLib.Validator<String> validator)
        {
            // Unlike ValidFunctionName, empty or whitespace passes here and means no function is
            // named.
            return FLib.CustomValidation.That<String>(FLib.NullEmptyValidation.NotNull<String>(validator),
                (v) => String.IsNullOrWhiteSpace(v) || Function.ValidNameRegex.IsMatch(v),
                Messages.Utilities_InvalidOptionalFunctionName);
        }

        /// <summary>
        /// Gets the translation from a <see cref="IReadOnlyDictionary{TKey, TValue}"/>. This returns a 
        /// translated message taking the <see cref="CultureInfo.CurrentUICulture"/> into account. The structure of
        /// the dictionary is: [undestandable by <see cref="CultureInfo.GetCultureInfo(string)"/> culture name] = [desired message]. An English
        /// message should always be provided with a <see cref="CultureInfo.Name"/> of "en-us". If the dictionary
        /// does not include an "en-us" key, the given <paramref name="default"/> parameter will be returned.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <param name="default">The default message.</param>
        /// <returns>Message matching culture, "en-us" message or <paramref name="default"/>.</returns>
        public static String GetTranslation(this IReadOnlyDictionary<String, String> messages, String @default)
        {
            // Keys are compared in lower case, so dictionary keys must be lower case, such as
            // "en-us", to match.
            var cultureName = System.Globalization.CultureInfo.CurrentUICulture.Name.ToLower();
            String result = null;

            /* result NULL if messages does not contain key for instance 'cultureName'. */
            if (!messages.TryGetValue(cultureName, out result))
            {
                //Try to find a culture that matches the [en] in [en-us].
                var foundKeyValuePair = messages.FirstOrDefault(kv => cultureName.StartsWith(kv.Key));

                // A prefix match lets "pt" serve "pt-br"; the first such key in the dictionary
                // wins, and a default pair with a null key means nothing matched.
                if (!String.IsNullOrWhiteSpace(foundKeyValuePair.Key))
                {
                    return foundKeyValuePair.Value;
                }
                else
                {
                    //Fall back to en-us.
                    if (!messages.TryGetValue("en-us", out result))
                    {
                        // When nothing matches the culture, its prefix or "en-us", the caller's
                        // default is returned.
                        return @default;
                    }
                }
            }

            return result;
        }

    }
}
