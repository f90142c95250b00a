/*
 * Two WPF validation rules for text input. One accepts blank text or a name matching the function
 * or variable name pattern; the other accepts integers not below a minimum. Non-string values fail
 * with a fixed message.
 */
using System.Globalization;
using System.Windows.Controls;
using JalviNex.Core;
using FLib;

namespace JalviNex.Win.Utilities
{
	public sealed class IdentifierValidator : ValidationRule
	{
		public string Message { get; set; }

		public bool IsFunction { get; set; }

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			if (!(value is string)) {
				return new ValidationResult(false, "Invalid type");
			}

			var v = ((string)value).Trim();
			// Blank input counts as valid: "  " trims to empty and passes. Surrounding spaces are
			// ignored before matching.
			var ok = string.IsNullOrWhiteSpace(v) || (IsFunction ? Function.ValidNameRegex.IsMatch(v) : Variable.ValidNameRegex.IsMatch(v));

			return new ValidationResult(ok, ok ? null : Message);
		}
	}

	public class MinimalValueValidator : ValidationRule
	{
		public int MinimalValue { get; set; }

		public string Message { get; set; }

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			if (!(value is string)) {
				return new ValidationResult(false, "Invalid type");
			}

			var v = ((string)value).Trim();
			int i = 0;
			// With MinimalValue 1, "0" fails, " 1 " passes and "abc" fails. Message is formatted
			// with the minimum as the first argument and the untrimmed input as the second.
			var ok = int.TryParse(v, out i) && !(i < MinimalValue);

			return new ValidationResult(ok, ok ? null : Message.FormatWith(MinimalValue, value));
		}
	}
}
