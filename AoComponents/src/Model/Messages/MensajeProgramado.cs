using Evbeto.AIP;
using AoComponents.Model.Devices;
using System;
using System.Linq;

namespace AoComponents.Model.Messages
{
	/// <summary>
	/// Mensaje que se usa para comunicar con los dialogos de programación de Mensajes automáticos.
	/// </summary>
	public class MensajeProgramado
	{
		#region ProgramacionMensaje
		/// <summary>
		/// Crea una nueva instancia de ProgramacionMensaje.
		/// </summary>
		public MensajeProgramado()
		{
			ID = Guid.NewGuid().ToString();
			Nombre = "";
			Calidad = Model.Calidad.Media;
			// By default the message is active on every DiasSemana value.
			Dias = Enum.GetValues(typeof(DiasSemana)).Cast<DiasSemana>().ToArray();
			Activado = true;
			Audio = "";
			AudioPrevio = "";
			AudioCierre = "";
			EsCiclo = false;
			EsLimitadoEnFechas = false;
			FechaInicio = DateTime.Now;
			FechaFin = DateTime.Now;
			// Defaults give one message every 10 minutes from 08:00 to 16:00, e.g. 49 runs a day
			// if both ends are included.
			Inicio = TimeSpan.FromHours(8);
			FinPeriodo = TimeSpan.FromHours(16);
			IntervaloPeriodo = TimeSpan.FromMinutes(10);
			// Zero is the default special volume, set unless the dialog changes it.
			VolumenEspecial = 0;
			// An empty array, not null, so code can loop over Dispositivos without checks.
			Dispositivos = new DeviceWithActions[0];
		}

		/// <summary>
		/// Identificador de programación
		/// </summary>
		public string ID { get; set; } 

		/// <summary>
		/// Nombre de la programación
		/// </summary>
		public string Nombre { get; set; }

		/// <summary>
		/// Calidad del audio programado
		/// </summary>
		public Calidad Calidad { get; set; }

		/// <summary>
		/// Dias activos
		/// </summary>
		public DiasSemana[] Dias { get; set; }

		/// <summary>
		/// Programación activada o no
		/// </summary>
		public bool Activado { get; set; }

		/// <summary>
		/// Audio de cierre
		/// </summary>
		public string AudioCierre { get; set; }

		/// <summary>
		/// Audio de inicio
		/// </summary>
		public string AudioPrevio { get; set; } 

		/// <summary>
		/// Es ciclo o no
		/// </summary>
		public bool EsCiclo { get; set; } 

		/// <summary>
		/// Es limitado en fecha
		/// </summary>
		public bool EsLimitadoEnFechas { get; set; } 

		/// <summary>
		/// Fecha de inicio de programacón
		/// </summary>
		public DateTime FechaInicio { get; set; }
		
		/// <summary>
		/// Fecha de fin de programación
		/// </summary>
		public DateTime FechaFin { get; set; }

		/// <summary>
		/// Fin de periodo diario
		/// </summary>
		public TimeSpan FinPeriodo { get; set; }

		/// <summary>
		/// Inicio del periodo diario
		/// </summary>
		public TimeSpan Inicio { get; set; }

		/// <summary>
		/// Audio a ejecutar
		/// </summary>
		public string Audio { get; set; } 

		/// <summary>
		/// Intervalor en el periodo diario
		/// </summary>
		public TimeSpan IntervaloPeriodo { get; set; } 
		/// <summary>
		/// Volumen con el que debe activarse el mensaje
		/// </summary>
		public int VolumenEspecial { get; set; }

		/// <summary>
		/// Dispositivos
		/// </summary>
		public DeviceWithActions[] Dispositivos { get; set; }
		/// <summary>
		/// Duracion maxima del Mensaje
		/// </summary>
		public TimeSpan? DuracionLimite { get; set; }
		#endregion
	}
}
