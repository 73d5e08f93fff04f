using System;
using Evbeto.AIP;

namespace AoComponents.Model
{
	/// <summary>
	/// Estadisitcas acumuladas de un sonometro
	/// </summary>
	public class EstadisticasSonometro
	{
		/// <summary>
		/// Construye un nuevo EstadisticasSonometro a partir de otro
		/// </summary>
		/// <param name="another"></param>
		public EstadisticasSonometro(EstadisticasSonometro another)
		{
			// Copies every field; SoundValue members are copied as they are, so a reference type
			// would be shared with the source.
			Mac = another.Mac;
			Inicio = another.Inicio;
			Media = another.Media;
			Muestras = another.Muestras;
			Maximo = another.Maximo;
			Minimo = another.Minimo;
			Timestamp = another.Timestamp;
			Ultimo = another.Ultimo;
			TiempoMuestreo = another.TiempoMuestreo;
		}

		/// <summary>
		/// Construye un nuevo EstadisticasSonometro a partir de la mac y fecha de inicio
		/// </summary>
		/// <param name="mac"></param>
		/// <param name="inicio"></param>
		public EstadisticasSonometro(string mac, DateTime inicio)
		{
			Mac = mac;
			Inicio = inicio;
			// Timestamp starts at Inicio, so before any sample arrives the last reception time
			// equals the start time.
			Timestamp = inicio;
		}
		/// <summary>
		/// La mac del sonometro
		/// </summary>
		public string Mac { get; }
		/// <summary>
		/// La media de los valores recibidos
		/// </summary>
		public double Media { get; set; }
		/// <summary>
		/// El numero de valores acumulados para calcular la media
		/// </summary>
		public ulong Muestras { get; set; }
		/// <summary>
		/// El valor maximo recibido
		/// </summary>
		public SoundValue Maximo { get; set; }
		/// <summary>
		/// El valor minimo recibido
		/// </summary>
		public SoundValue Minimo { get; set; }
		/// <summary>
		/// El ultimo valor recibido
		/// </summary>
		public SoundValue Ultimo { get; set; }
		/// <summary>
		/// La fecha de inicio de la recepcion de estadisticas
		/// </summary>
		public DateTime Inicio { get; set; }
		/// <summary>
		/// La fecha del ultimo valor recibido
		/// </summary>
		public DateTime Timestamp { get; set; }
		/// <summary>
		/// El tiempo medido entre la recepcion de valores
		/// </summary>
		public TimeSpan TiempoMuestreo { get; set; }
	}
}
