/*
 * Looks up lowercased, trimmed keys in a ResourceManager for the current UI culture and falls back
 * to the key itself when nothing is found. Plural texts use keys ending in [zero], [one] or
 * [many]. A quantity picks one of these suffixes, falling back to [many] and then to the bare key.
 * Enum values map to keys of the form enum.<type>.<member>, with a configured namespace prefix
 * removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace TelveRel.Localization
{
	public class StringResourceManager : IStringResources
	{
		#region Constant fields
		private const string ZeroKeySuffix = "[zero]";
		private const string OneKeySuffix = "[one]";
		private const string ManyKeySuffix = "[many]";
		#endregion

		#region Fields
		private ResourceManager _resourceManager;
		private HashSet<string> _pluralsRegister;
        private readonly string _ignorablePrefix;

        #endregion

        private static bool IsDesignMode
		{
			get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
		}

		/// <summary>
		/// In the designer the resources come from the calling assembly, otherwise from the entry
		/// assembly.
		/// </summary>
		public StringResourceManager(string name, string ignorablePrefix)
			: this(IsDesignMode ? Assembly.GetCallingAssembly() : Assembly.GetEntryAssembly(), name, ignorablePrefix)
		{
		}

		public StringResourceManager(Assembly asm, string name, string ignorablePrefix)
		{
            // The prefix is lowercased to match the lowercased enum type names, so it must not be
            // null.
            this._ignorablePrefix = ignorablePrefix.ToLower();
			_resourceManager = new ResourceManager(name, asm);
			InitializePlurals();
		}

		#region Init

		private void InitializePlurals()
		{
			try
			{
				// This first lookup lets a missing resource file raise
				// MissingManifestResourceException here. The catch below then leaves the plural
				// set empty.
				_resourceManager.GetString("common.aceptar");

				// Plural keys are gathered once, from the resource set of the UI culture current
				// at construction. A later culture change does not refresh them.
				var all = from de in _resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true).Cast<DictionaryEntry>() where IsPluralKey((string) de.Key) select (string) de.Key;
				_pluralsRegister = new HashSet<string>(all);
			}
			catch (MissingManifestResourceException)
			{
				LogIt("Cannot load plural keys from resources");
				_pluralsRegister = new HashSet<string>();
			}
		}

		private static bool IsPluralKey(string key)
		{
			return key.EndsWith(ZeroKeySuffix, StringComparison.Ordinal) || key.EndsWith(OneKeySuffix, StringComparison.Ordinal) || key.EndsWith(ManyKeySuffix, StringComparison.Ordinal);
		}
		#endregion

		#region Public methods
		private static string GetSuffix(object arg)
		{
			if (arg == null || !IsNumber(arg))
				return "";

			// The sign is dropped, so -1 counts as one. For int quantities, 0 gives [zero], 1
			// gives [one] and 5 gives [many].
			var num = Math.Abs(Convert.ToDouble(arg));
			if (num < 0.0001)
				return ZeroKeySuffix;
			if (num - 1 < 0.0001)
				return OneKeySuffix;

			return ManyKeySuffix;
		}

		private static bool IsNumber(object value)
		{
			return value is sbyte
				|| value is byte
				|| value is short
				|| value is ushort
				|| value is int
				|| value is uint
				|| value is long
				|| value is ulong
				|| value is float
				|| value is double
				|| value is decimal;
		}

		private string GetStringCore(string name, int? quantity)
		{
			name = name.ToLowerInvariant().Trim();

			try
			{
				// The plural key is chosen before the lookup, so from here on name holds the
				// suffixed key, and that key is what a not-found result returns.
				name = SelectPluralOrDefaultKey(name, quantity);
                var text = _resourceManager.GetString(name, CultureInfo.CurrentUICulture);
                if (text == null)
                {
                    LogIt($"Key {name} not found");
                    return name;
                }
                return text.Replace("%s", "{0}");
			}
			catch (MissingManifestResourceException)
			{
				if (quantity == null)
				{
                    LogIt($"Key {name} not found");
					return name;
				}

				// With a quantity, a missing resource triggers a retry using GetQuantityFallback:
				// below 2 it retries as 2, otherwise it retries without a quantity.
				return GetStringCore(name, GetQuantityFallback(quantity.Value));
			}
		}

		private string SelectPluralOrDefaultKey(string name, int? quantity)
		{
			if (quantity == null)
				return name;

			// Trace for quantity 0 and key "item": it tries "item[zero]", then "item[many]"
			// through fallback 2, then plain "item" once the fallback gives null.
			var selectedKey = name + GetSuffix(quantity);

			if (_pluralsRegister.Contains(selectedKey))
				return selectedKey;

			return SelectPluralOrDefaultKey(name, GetQuantityFallback(quantity.Value));
		}

		private static int? GetQuantityFallback(int quantity)
		{
			if (quantity < 2)
			{
				return 2;
			}

			return null;
		}
		#endregion

		#region IStringResources implementation
		public string GetString(string name)
		{
			return GetStringCore(name, null);
		}

		/// <summary>
		/// A null args array throws at Length. A single non-negative int is treated as a quantity that picks the
		/// plural form and is formatted in. Any other arguments format the plain text, and a format
		/// error returns the key.
		/// </summary>
		public string GetString(string name, params object[] args)
		{
			if (args.Length == 0)
				return GetString(name);

			if (args.Length == 1 && args[0] is int && (int) args[0] >= 0)
			{
				var quantity = (int) args[0];
				return GetStringForQuantity(name, quantity, quantity);
			}


			try
			{
				return  string.Format(GetString(name), args);
			}
			catch (FormatException)
            {
				LogIt($"Invalid string format for {name} key");
				return name;
			}
		}

		public string GetStringForQuantity(string name, object arg, int forceQuantity = -1)
		{
			// A negative forceQuantity means no quantity was given, so arg goes through
			// GetString's argument rules, where a non-negative int becomes the quantity.
			if (forceQuantity < 0)
				return GetString(name, arg);

			if (arg == null)
				throw new ArgumentNullException("arg", "No argument passed to embed in string");

			try
			{
				var translated = GetStringCore(name, forceQuantity);

				// Only texts containing {0} receive the argument; a plural text without a
				// placeholder is returned as is.
				if (translated.Contains("{0}"))
					return string.Format(translated, arg);

				return translated;
			}
			catch (MissingManifestResourceException)
			{
				LogIt($"{name} key not found", name);
				return InsertArgumentsInName(name, new[] {arg});
			}
		}

		private string InsertArgumentsInName(string name, object[] args)
		{
			if (args.Length == 0)
				return name;

			// The argument is embedded right after the first "_x": "items_x" with 3 gives
			// "items_x{3}". Without "_x" the name is returned unchanged.
			var pos = name.IndexOf("_x", StringComparison.Ordinal);
			if (pos < 0)
				return name;

			var embed = '{' + Convert.ToString(args.First()) + '}';
			return name.Insert(pos + 2, embed);
		}

		private IEnumerable<ValueString<T>> EnumerateBindableValues<T>() where T : struct, IConvertible
		{
			// The method is not an iterator, so this check throws at call time. The texts below
			// are looked up on each enumeration, using the UI culture current at that moment.
			if (!typeof (T).IsEnum)
				throw new ArgumentException("T must be an enumerated type");

			var values = from T value in Enum.GetValues(typeof (T))
						 select new ValueString<T>()
						 {
							 Text = GetString(GetEnumStringNormalized(value, this._ignorablePrefix)),
							 Value = value
						 };

			return values;
		}

        public ValueStringSource<T> GetBindableFromEnum<T>() where T : struct, IConvertible
		{
            return new ValueStringSourceImp<T>(this.EnumerateBindableValues<T>());
		}

		public string GetStringEnum<T>(T value) where T : struct, IConvertible
		{
			return GetString(GetEnumStringNormalized(value, this._ignorablePrefix));
		}

		private static string GetEnumStringNormalized<T>(T value, string ignorablePrefix) where T : struct, IConvertible
		{
			Type type = typeof(T);
			string enumName = type.FullName.ToLowerInvariant();

			if (!string.IsNullOrEmpty(ignorablePrefix) && enumName.StartsWith(ignorablePrefix, StringComparison.Ordinal))
			{
				// Replace removes every occurrence of the prefix followed by a dot: type
				// App.Models.Color with prefix "app.models" and member Red gives enum.color.red.
				enumName = enumName.Replace(ignorablePrefix + ".", "");
			}

			string valueName = Enum.GetName(type, value).ToLowerInvariant();

			return string.Format("enum.{0}.{1}", enumName, valueName);
		}
		#endregion

        private void LogIt(string message, string resourceKey = null)
        {
        }
	}
}
