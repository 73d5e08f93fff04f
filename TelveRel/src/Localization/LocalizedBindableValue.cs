namespace TelveRel.Localization
{
	/// <summary>
	/// A value paired with a resource key; Text gives the key translated by the string resources,
	/// for list and combo binding.
	/// </summary>
	public class LocalizedBindableValue<T>
	{
		private readonly IStringResources _resources;
		private string _text;

		public LocalizedBindableValue(IStringResources resources)
		{
			_resources = resources;
		}

		public string Text
		{
			get { return _resources.GetString(_text); }
			set { _text = value; }
		}

		public T Value { get; set; }
	}
}
