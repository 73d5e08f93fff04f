using System;
using System.Drawing;
using Evbeto.AIP;

namespace AoComponents.Model
{
	/// <summary>
	/// Representa un canal de audio que se ha definido en el sistema.
	/// </summary>
	public class CanalPermanente
	{
		/// <summary>
		/// El identificador del canal.
		/// </summary>
		public Guid UID { get; set; }
		/// <summary>
		/// El nombre del canal.
		/// </summary>
		public string Nombre { get; set; }
		/// <summary>
		/// Si el canal ha de iniciarse automáticamente.
		/// </summary>
		public bool Autoinicio { get; set; }
		/// <summary>
		/// Si el canal ha de reproducir sus canciones en modo aleatorio.
		/// </summary>
		public bool Aleatorio { get; set; }
		/// <summary>
		/// Si el canal ha de reproducir sus canciones en modo repetición infinita.
		/// </summary>
		public bool Repeticion { get; set; }
		/// <summary>
		/// Indica si se trata de un canal estéreo
		/// </summary>
		public bool EsEstereo { get; set; }
		/// <summary>
		/// La canción que ha de escuchar el canal de forma automática.
		/// </summary>
		public int PistaActual { get; set; }
		/// <summary>
		/// Si el canalde se ha de restaurar los dispositivos que estuvieran escuchando.
		/// </summary>
		/// <value>
		///  <c>true</c> si manterner los dispositivo en escucha; en caso contrario, <c>false</c>.
		/// </value>
		public bool RestaurarDispositivos { get; set; }
		/// <summary>
		/// Indica si al restaurar los dispositivos escuchando este canal ha de restaurar la reproducción de audio.
		/// </summary>
		/// <value>
		///   <c>true</c> indica que se ha de restaurar la reproducción, <c>false</c> en caso de que no se haya de restaurar.
		/// </value>
		public bool RestaurarReproduccion { get; set; }
		/// <summary>
		/// Las canciones que puede reproducir el canal.
		/// </summary>
		public string[] Pistas { get; set; }
		/// <summary>
		/// Los dispositivos destino del canal.
		/// </summary>
		public string[] Dispositivos { get; set; }
		/// <summary>
		/// La calidad de audio que reproduce el canal.
		/// </summary>
		public AudioQuality Calidad { get; set; }
		/// <summary>
		/// La posición del formulario dentro del escritorio.
		/// </summary>
		public Point PosicionFormulario { get; set; }
		/// <summary>
		/// Tipo de fuente con el que se reproducirá el stream
		/// </summary>
		public StreamContentType TipoFuente { get; set; }
	}
}
