/*
 * Binds a control property one way to a data source, then converts the bound value before it is
 * shown. AddBinding returns the Binding so a FormatAs call can be chained onto it. Each FormatAs
 * adds a Format handler that casts the raw source value and replaces it with the converter's
 * result. The preset variants turn the value into a boolean: whether it is null, empty or false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelveRel.Bindings
{
	public static class BindingExtensions
	{
		/// <summary>
		/// The control's property follows the source; it is never written back (Mono would write it
		/// back on validation and refuse the close of the form when the types differ).
		/// </summary>
		public static Binding AddBinding<TControl>(this TControl control, string propertyName, object dataSource, string dataMember) where TControl : Control
		{
			return control.DataBindings.Add(propertyName, dataSource, dataMember, false, DataSourceUpdateMode.Never);
		}

		public static Binding FormatAs<TTarget, TSource>(this Binding binding, Func<TSource, TTarget> converter)
		{
			AttachFormatHandler(binding, converter);

			return binding;
		}

		public static Binding FormatAs<TTarget>(this Binding binding, Func<object, TTarget> converter)
		{
			AttachFormatHandler(binding, converter);

			return binding;
		}

		public static Binding FormatAsEmpty(this Binding binding)
		{
			return binding.FormatAs(IsEmptyConverter);
		}

		public static Binding FormatAsIsFalse(this Binding binding)
		{
			return binding.FormatAs<bool, bool>(IsFalseConverter);
		}

		public static Binding FormatAsNotEmpty(this Binding binding)
		{
			return binding.FormatAs(IsNotEmptyConverter);
		}

		public static Binding FormatAsNotNull(this Binding binding)
		{
			return binding.FormatAs(IsNotNullConverter);
		}

		public static Binding FormatAsNull(this Binding binding)
		{
			return binding.FormatAs(IsNullConverter);
		}

		private static void AttachFormatHandler<TSource, TTarget>(Binding binding, Func<TSource, TTarget> converter)
		{
			binding.Format +=
				(s, e) =>
				{
					// The cast throws if the source value is not a TSource, and a null value casts
					// only for reference or nullable types.
					var sourceValue = (TSource)e.Value;

					e.Value = converter(sourceValue);
				};
		}

		private static bool IsEmptyConverter(object value)
		{
			if (value is string)
			{
				return string.IsNullOrEmpty((string)value);
			}
			else if (value is IEnumerable)
			{
				// A collection counts as empty when its enumerator yields no first item, so an
				// empty list gives true. Any other value, including null, counts as not empty.
				return !((IEnumerable)value).GetEnumerator().MoveNext();
			}

			return false;
		}

		private static bool IsFalseConverter(bool value)
		{
			return !Convert.ToBoolean(value);
		}

		private static bool IsNotEmptyConverter(object value)
		{
			return !IsEmptyConverter(value);
		}

		private static bool IsNotNullConverter(object value)
		{
			return value != null;
		}

		private static bool IsNullConverter(object value)
		{
			return value == null;
		}
	}
}
