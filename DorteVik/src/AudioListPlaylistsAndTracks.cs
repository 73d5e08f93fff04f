using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;

namespace DorteVik
{
	/// <summary>
	/// Colección tipada de listas de reproducción.
	/// </summary>
	public class AudioListPlaylistCollection : List<AudioListPlaylist>, INotifyCollectionChanged
	{
		/// <summary>
		/// Añade una lista de reproducción a la colección y lanza un evento.
		/// </summary>
		/// <param name="item">Lista de reproducción</param>
		public new void Add(AudioListPlaylist item)
		{
			base.Add(item);
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
		}
		/// <summary>
		/// Elimina una lista de reproducción de la colección.
		/// </summary>
		/// <param name="item">Lista de reproducción</param>
		/// <returns>Operación exitosa o no</returns>
		public new bool Remove(AudioListPlaylist item)
		{
			if (base.Remove(item))
			{
				this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
				return true;
			}
			return false;
		}
		/// <summary>
		/// Agrega un rango de listas de reproducción a la colección y lanza un evento.
		/// </summary>
		/// <param name="items">IEnumerable con listas de reproducción</param>
		public new void AddRange(System.Collections.Generic.IEnumerable<AudioListPlaylist> items)
		{
			// The items are copied once before adding, so the event reports the same items that
			// were added.
			List<AudioListPlaylist> items2 = new List<AudioListPlaylist>(items);
			base.AddRange(items2);
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items2));
		}
		/// <summary>
		/// Elimina la lista de reproducción en la posición indice de la colección.
		/// </summary>
		/// <param name="idx">Índice</param>
		public new void RemoveAt(int idx)
		{
			// The item is read before removal so the event can report it; an index out of range
			// throws here, before anything changes.
			AudioListPlaylist o = base[idx];
			base.RemoveAt(idx);
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, o));
		}
		/// <summary>
		/// Informa (lanza evento) que la colección cambió.
		/// </summary>
		/// <param name="e">Argumentos del evento</param>
		protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (this.CollectionChanged != null)
			{
				this.CollectionChanged(this, e);
			}
		}
		/// <summary>
		/// Cambió la colección (añadir o remover una lista de reproducción).
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;
	}

	/// <summary>
	/// Colección tipada de canciones.
	/// </summary>
	public class AudioListTrackCollection : List<AudioListTrack>, INotifyCollectionChanged
	{
		/// <summary>
		/// Construye una colección de canciones vacías.
		/// </summary>
		public AudioListTrackCollection() : base() { }
		/// <summary>
		/// Construye una colección con canciones de un IEnumerable de canciones
		/// </summary>
		/// <param name="tList">IEnumerable<AudioListTrack> con canciones</param>
		public AudioListTrackCollection(IEnumerable<AudioListTrack> tList) : base(tList) { }
		/// <summary>
		/// Añade una canción a la lista y lanza un evento.
		/// </summary>
		/// <param name="item">Canción</param>
		public new void Add(AudioListTrack item)
		{
			base.Add(item);
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
		}
		/// <summary>
		/// Elimina una canción de la lista.
		/// </summary>
		/// <param name="item">Canción</param>
		/// <returns>Operación exitosa o no</returns>
		public new bool Remove(AudioListTrack item)
		{
			if (base.Remove(item))
			{
				this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
				return true;
			}
			return false;
		}
		/// <summary>
		/// Agrega un rango de canciones a la lista y lanza un evento.
		/// </summary>
		/// <param name="items">IEnumerable con canciones</param>
		public new void AddRange(System.Collections.Generic.IEnumerable<AudioListTrack> items)
		{
			// The items are copied once before adding, so the event reports the same items that
			// were added.
			List<AudioListTrack> items2 = new List<AudioListTrack>(items);
			base.AddRange(items2);
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items2));
		}
		/// <summary>
		/// Elimina la canción en la posición indice de la lista.
		/// </summary>
		/// <param name="idx">Índice</param>
		public new void RemoveAt(int idx)
		{
			// The item is read before removal so the event can report it; an index out of range
			// throws here, before anything changes.
			AudioListTrack o = base[idx];
			base.RemoveAt(idx);
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, o));
		}
		/// <summary>
		/// Informa (lanza evento) que la colección cambió.
		/// </summary>
		/// <param name="e">Argumentos del evento</param>
		protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
            if (this.CollectionChanged != null)
			{
				this.CollectionChanged(this, e);
			}
		}
		/// <summary>
		/// Obtiene la primer canción de la lista con determinado nombre
		/// </summary>
		/// <param name="nombre">Nombre a buscar</param>
		/// <returns>Canción hallada</returns>
		public AudioListTrack FindByName(string nombre)
		{
			// Returns null when no track matches, and the first match when names repeat.
			return this.Find(
				delegate(AudioListTrack t)
				{
					return t.Name == nombre;
				}
			);
		}
		/// <summary>
		/// Cambió la colección (añadir o remover una canción)
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;
	}

	/// <summary>
	/// Lista de reproducción
	/// </summary>
	public class AudioListPlaylist : AudioListItem
	{
        /// <summary>
        /// Colección de canciones
        /// </summary>
		public AudioListTrackCollection Tracks;
		private bool _ignorarEventosColeccion;

		/// <summary>
		/// Construye una lista de reproducción
		/// </summary>
		/// <param name="nombre">Nombre de la lista</param>
		public AudioListPlaylist(string nombre):base(nombre)
		{
			this.Tracks = new AudioListTrackCollection();
			this.Tracks.CollectionChanged += new NotifyCollectionChangedEventHandler(this.TracksCollection_Changed);
			this._ignorarEventosColeccion = false;
		}
		
		/// <summary>
		/// Tiempo total de todas las canciones
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				// Summed on every read. For example, tracks of 3:00 and 2:30 give 5:30, and an
				// empty playlist gives zero.
				return this.Tracks.Aggregate(TimeSpan.Zero, (total, track) =>
					 total + track.Duration);
			}
		}

		/// <summary>
		/// Keeps each track's Playlist in step with the collection. Only Add and Remove are
		/// handled, because only those are raised by this collection's own methods; Clear, Insert
		/// and the indexer skip the event, so tracks changed that way keep their old link.
		/// </summary>
		private void TracksCollection_Changed(object sender, NotifyCollectionChangedEventArgs e)
		{
            if (this._ignorarEventosColeccion) { return; }
			
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				// Linking is done per item, so a ranged Add links every track in the batch.
				foreach (AudioListTrack track in e.NewItems.Cast<AudioListTrack>())
				{
					// Setting Playlist raises PropertyChanged before the handler below is
					// attached, so this playlist does not see its own assignment.
					track.Playlist = this;
					track.PropertyChanged += new PropertyChangedEventHandler(this.TrackPropertyChanged);
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (AudioListTrack track2 in e.OldItems.Cast<AudioListTrack>())
				{
					// Setting null raises a Playlist change, but TrackPropertyChanged finds the
					// track already gone and does nothing more.
					track2.Playlist = null;
				}
			}
		}

		/// <summary>
		/// A track given a different Playlist (or null) leaves this collection, so one track is
		/// never listed by two playlists at once.
		/// </summary>
		private void TrackPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Playlist")
			{
				AudioListTrack track = sender as AudioListTrack;
				if (track.Playlist != this)
				{
					// The flag stops the Remove event from setting Playlist back to null, which
					// would overwrite the new playlist the track was just given.
					this._ignorarEventosColeccion = true;
					// The handler on this track stays attached, so later Playlist changes still
					// reach this playlist after the track has left.
					this.Tracks.Remove(track);
					this._ignorarEventosColeccion = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Clase para guardar canciones.
	/// </summary>
	public class AudioListTrack : AudioListItem
	{
		/// <summary>
		/// Playlist a la que pertenece.
		/// </summary>
		protected AudioListPlaylist _playlist;
		/// <summary>
		/// Duración de la canción.
		/// </summary>
		protected TimeSpan _duration;
		/// <summary>
		/// Indica si hubo un error con la canción
		/// </summary>
        protected bool _error;
		/// <summary>
		/// Descripción de la canción.
		/// </summary>
		protected string _descripcion;
		
		/// <summary>
		/// Construye una canción.
		/// </summary>
		/// <param name="nombre">Nombre de la canción.</param>
		/// <param name="text">Texto a mostrar</param>
		/// <param name="source">Ruta del archivo</param>
		public AudioListTrack(string nombre, string text, string source):this(nombre,text,source,null) { }
		/// <summary>
		/// Construye una canción.
		/// </summary>
		/// <param name="nombre">Nombre de la canción.</param>
		/// <param name="text">Texto a mostrar</param>
		/// <param name="source">Ruta del archivo</param>
		/// <param name="pl">Playlist a la que pertenece</param>
		public AudioListTrack(string nombre, string text, string source, AudioListPlaylist pl):base(nombre)
		{
			this._text = text;
			this._source = source;
			// A playlist passed here is stored but not registered: the track is not added to its
			// Tracks and raises no change.
			this._playlist = pl;
			this._descripcion = "";
			this._error = false;
		}
		
		/// <summary>
		/// Playlist a la que pertenece.
		/// </summary>
		public AudioListPlaylist Playlist
		{
			get
			{
				return this._playlist;
			}
			set
			{
				// The check keeps an unchanged value from raising an event, which also stops the
				// playlist handlers from looping.
				if (this._playlist == value) { return; }
                this._playlist = value;
                this.RaisePropertyChanged("Playlist");
            }
		}
		/// <summary>
		/// Duración de la canción.
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				return this._duration;
			}
			set
			{
				if (this._duration == value) { return; }
                this._duration = value;
                this.RaisePropertyChanged("Duration");
            }
		}
		/// <summary>
		/// Descripción de la canción.
		/// </summary>
		public string Descripcion
		{
			get
			{
				return this._descripcion;
			}
			set
			{
				if (this._descripcion == value) { return; }
                this._descripcion = value;
                this.RaisePropertyChanged("Descripcion");
            }
		}
		/// <summary>
		/// Indica si hubo un error con la canción
		/// </summary>
		public bool Error
		{
			get
			{
				return this._error;
			}
			set
			{
                if (this._error == value) { return; }
                this._error = value;
                this.RaisePropertyChanged("Error");
			}
		}
	}
}
