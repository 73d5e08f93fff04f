using System.Collections.Generic;
using System.Linq;

namespace TelveRel.Localization
{
	/// <summary>
	/// Helper class to format a collection of value strings to be loaded in a combo.
	/// because it's quite common to have a mix of literal strings and resource strings
	/// like a constant message to mark a short collection from other collections items.
	/// 
	/// Example: 
	///    <code lang="C#">
	/// return new ValueStringBuilder&lt;Semaphore>()
	///	   .Add(VehicleSemaphore, "Semáforo")
	///	   .Add(HumanSemaphore, "Sem. peatonal")
	///	   .Build();
	///    </code>
	/// </summary>
	public class ValueStringBuilder<T>
	{
		/// <summary>
		/// Wrapping T in a struct lets null values of T serve as keys, which Dictionary rejects
		/// directly.
		/// </summary>
		private Dictionary<DicKey, string> _values = new Dictionary<ValueStringBuilder<T>.DicKey, string>();

		public ValueStringBuilder<T> Add(T value, string text)
		{
			var key = new DicKey() {Inner = value};
			// Adding the same value again replaces its text.
			_values[key] = text;
			return this;
		}

		/// <summary>
		/// Texts are resource keys resolved through res. The parameterless Build uses them
		/// literally.
		/// </summary>
		public ValueString<T>[] Build(IStringResources res)
		{
			return (from pair in _values
				   select new ValueString<T>
				   {
					   Value = pair.Key.Inner,
					   Text = res.GetString(pair.Value)
				   }).ToArray();
		}

		public ValueString<T>[] Build()
		{
			return (from pair in _values
					select new ValueString<T>
					{
						Value = pair.Key.Inner,
						Text = pair.Value
					}).ToArray();
		}

		private struct DicKey
		{
			public T Inner;
		}
	}
}
