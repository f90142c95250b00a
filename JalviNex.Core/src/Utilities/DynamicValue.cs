using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Globalization;

namespace JalviNex.Core.Utilities
{
    /// <summary>
    /// Represents a (semi-)dynamic value.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("[{ValueType != null ? ValueType.Name : \"null\",nq}]{Value}")]
    public sealed class DynamicValue : DynamicObject
    {
        private Object _Value;

        /// <summary>
        /// Gets the current type of this value.
        /// </summary>
        public Type ValueType
        {
            // The type is taken from the stored value at runtime, so it can differ from the type
            // the value was declared with; null has no type.
            get { return _Value == null ? null : _Value.GetType(); }
        }

        /// <summary>
        /// Gets the inner value (DANGEROUS!). Avoid.
        /// </summary>
        public Object Value
        {
            get { return _Value; }
        }

        /// <summary>
        /// Gets if this value is an array.
        /// </summary>
        public Boolean IsArray
        {
            // Arrays are represented only as List<DynamicValue>; other list or array types are not
            // treated as arrays.
            get { return ValueType == typeof(List<DynamicValue>); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public DynamicValue(Object value)
        {
            this._Value = value;
        }

        /// <summary>
        /// INTERNAL ONLY. Tries to the cast to the requested type.
        /// </summary>
        /// <param name="binder">The binder.</param>
        /// <param name="result">The result.</param>
        /// <returns>True if the type could be dynamically determined.</returns>
        public override bool TryConvert(ConvertBinder binder, out Object result)
        {
            return TryGetAs(binder.Type, out result);
        }
        /// <summary>
        /// Gets a value as the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Requested type.</returns>
        /// <exception cref="System.InvalidCastException"></exception>
        public Object GetAs(Type type)
        {
            Object c = null;

            // The message uses "null" as the type name when there is no value, because null has no
            // runtime type.
            if (!this.TryGetAs(type, out c)) throw new InvalidCastException(Messages.Utilities_CannotCastValue.FormatWith(this.Value != null ? this.Value.GetType().Name : "null", type.Name));

            return c;
        }
        /// <summary>
        /// Gets a value as the specified <see cref="T"/> type.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <returns>Requested type.</returns>
        /// <exception cref="System.InvalidCastException"></exception>
        public T GetAs<T>()
        {
            return (T)this.GetAs(typeof(T));
        }

        /// <summary>
        /// Tries to get a value as the requested type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="result">The result.</param>
        /// <returns>True if the value could be casted. False otherwise and <see cref="result"/> will be undefined (null or default).</returns>
        public bool TryGetAs(Type type, out Object result)
        {
            if (this.Value == null)
            {
                result = null;
                // A null value succeeds for any reference or nullable-free class type, but fails
                // for value types such as Int32 or Boolean.
                return !type.IsValueType; //If type is valuetype, then <Value> can't be castedn into it.
            }
            else
            {
                // An exact or inherited type match is returned as is, with no conversion, so the
                // same object is shared.
                if (type.IsInstanceOfType(this.Value))
                {
                    //Just straight cast.
                    result = this.Value;
                    return true;
                }
                else
                {
                    // The conversions below round, so a real number with a fraction, such as 2.5,
                    // is not taken as an integer.
                    TypeCode target = Type.GetTypeCode(type);
                    if (target >= TypeCode.SByte && target <= TypeCode.UInt64 && (this.Value is Double || this.Value is Single || this.Value is Decimal) &&
                        Math.Truncate(Convert.ToDouble(this.Value)) != Convert.ToDouble(this.Value))
                    {
                        result = null;
                        return false;
                    }

                    // Conversion order matters: the target's converter first, then the value's
                    // converter, then Convert.ChangeType, then the Boolean fallback.
                    TypeConverter converter = TypeDescriptor.GetConverter(type);

                    if (converter.CanConvertFrom(this.Value.GetType()))
                    {
                        //This means that <type> has a converter to <Value> type.
                        //Example: <Value> is of type <String> and <type> is a <Uri>. Uri's converter CAN convert from strings. This works all the time.
                        try
                        {
                            // InvariantCulture keeps conversions independent of the user's locale,
                            // so "1.5" parses the same everywhere.
                            result = converter.ConvertFrom(null, CultureInfo.InvariantCulture, this.Value);
                            return true;
                        }
                        catch { /*No op, exception may be thrown and indicate that the conversion failed. Go to next step.*/ }
                    }

                    // This asks the converter of the value itself, which can handle targets the
                    // target type's converter does not know.
                    converter = TypeDescriptor.GetConverter(this.Value);

                    if (converter.CanConvertTo(type))
                    {
                        //This means that <type> has a converter from <Value> type.
                        //Example: <Value> is of type <String> and <type> is a <Uri>. String's converter CAN convert to Uris. This breaks (sometimes).
                        try
                        {
                            result = converter.ConvertTo(null, CultureInfo.InvariantCulture, this.Value, type);
                            return true;
                        }
                        catch { /*No op, exception may be thrown and indicate that the conversion failed. Go to next step.*/ }
                    }

                    // ChangeType covers IConvertible primitives, for example a String "42" to
                    // Int32.
                    try
                    {
                        //Plain ole' convert.
                        result = Convert.ChangeType(this.Value, type);
                        return true;
                    }
                    catch { /*No op, exception may be thrown and indicate that the conversion failed. Go to next step.*/ }

                    //Wild cards for dynamic value data.
                    Double d = 0;

                    // Booleans fall back to numeric truth: "2" becomes 2.0 and gives true, while
                    // "0" gives false.
                    if (type == typeof(Boolean))
                    {
                        // The recursion ends because Double is not Boolean, so this branch is not
                        // reached again.
                        if (this.TryGetAs<Double>(out d))
                        {
                            result = (d != 0);
                            return true;
                        }
                    }
                }
            }

            //Give up.
            result = null;
            return false;
        }
        /// <summary>
        /// Tries to get a value as the requested <see cref="T"/> type.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="result">The result.</param>
        /// <returns>True if the value could be casted. False otherwise and <see cref="result"/> will be undefined (null or default).</returns>
        public Boolean TryGetAs<T>(out T result)
        {
            Object obj = null;

            // The cast cannot fail here because TryGetAs only reports success with a value of the
            // requested type, or null for reference types.
            if (this.TryGetAs(typeof(T), out obj))
            {
                result = (T)obj;
                return true;
            }
            else
            {
                result = default(T);
                return false;
            }
        }
    }
}
