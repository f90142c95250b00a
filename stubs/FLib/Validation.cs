// Stand-in for FLib's validation API: only the members this program calls, each check eager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace FLib
{
    /// <summary>
    /// The values under validation, all under one argument name; a failed check throws.
    /// </summary>
    public sealed class Validator<T>
    {
        public string Name { get; }
        public IEnumerable<T> Values { get; }

        public Validator(string name, IEnumerable<T> values)
        {
            Name = name;
            Values = values;
        }

        internal Validator<T> Check(Func<T, bool> isValid, string message)
        {
            foreach (var value in Values)
            {
                if (!isValid(value))
                    throw new ArgumentException(message, Name);
            }
            return this;
        }
    }

    public static class Validate
    {
        /// <summary>
        /// Runs each validation on the value; the argument name is read from the expression.
        /// </summary>
        public static void All<T>(Expression<Func<T>> value, params Action<Validator<T>>[] validations)
        {
            var member = value.Body as MemberExpression;
            var validator = new Validator<T>(member != null ? member.Member.Name : value.Body.ToString(), new[] { value.Compile()() });
            foreach (var validation in validations)
                validation(validator);
        }
    }

    public static class NullEmptyValidation
    {
        public static Validator<T> NotNull<T>(this Validator<T> validator)
        {
            return validator.Check(v => v != null, "Value cannot be null.");
        }

        public static Validator<T> NotNullAndNotEmpty<T>(this Validator<T> validator)
        {
            return validator.NotNull().Check(v => !(v is IEnumerable e) || e.GetEnumerator().MoveNext(), "Value cannot be empty.");
        }

        public static Validator<string> NotNullAndNotWhiteSpace(this Validator<string> validator)
        {
            return validator.NotNull().Check(v => !string.IsNullOrWhiteSpace(v), "Value cannot be empty or white space.");
        }
    }

    public static class CustomValidation
    {
        public static Validator<T> That<T>(this Validator<T> validator, Func<T, bool> isValid, string message)
        {
            return validator.Check(isValid, message);
        }

        /// <summary>
        /// Validates every item of every collection value with the checks chained after it.
        /// </summary>
        public static Validator<TItem> ForAll<TItem>(this Validator<TItem[]> validator)
        {
            return new Validator<TItem>(validator.Name, validator.Values.SelectMany(v => v).ToArray());
        }

        public static Validator<Type> Implements(this Validator<Type> validator, Type type)
        {
            return validator.Check(v => v.Implements(type), "Type must implement " + type.FullName + ".");
        }
    }
}
