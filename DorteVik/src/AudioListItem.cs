using System.ComponentModel;

namespace DorteVik
{
	/// <summary>
	/// A row of the AudioList: a track or a playlist. Name is the fixed key it is found by; Text is
	/// what the row shows (the name until set) and Source the file or address behind it.
	/// </summary>
	public abstract class AudioListItem : INotifyPropertyChanged
	{
		protected string _text;
		protected string _source;
		private readonly string _name;

		protected AudioListItem(string nombre)
		{
			_name = nombre;
			_text = nombre;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name
		{
			get { return _name; }
		}

		public string Text
		{
			get { return _text; }
			set
			{
				if (_text == value) { return; }
				_text = value;
				RaisePropertyChanged("Text");
			}
		}

		public string Source
		{
			get { return _source; }
			set
			{
				if (_source == value) { return; }
				_source = value;
				RaisePropertyChanged("Source");
			}
		}

		protected void RaisePropertyChanged(string propiedad)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propiedad));
		}
	}
}
