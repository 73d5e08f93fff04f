using System;
using System.Collections.Generic;

using AoComponents.Helpers;
using AoComponents.Model.Programaciones;

namespace AoComponents.Model
{
	/// <summary>
	/// Decripción de una programación de acciones a través de calendario
	/// </summary>
	public class ProgramacionAcciones
	{
		private bool _activado;

		/// <summary>
		/// La lista de acciones a realizar al activar la Programación
		/// </summary>
		public IList<AccionProgramacion> Acciones { get; } = new List<AccionProgramacion>();
		/// <summary>
		/// Los días de la semana en los que se dispara la programación
		/// </summary>
		public DayOfWeek[] DiasSemana { get; set; } =
			new[]
			{
				DayOfWeek.Monday,
				DayOfWeek.Tuesday,
				DayOfWeek.Wednesday,
				DayOfWeek.Thursday,
				DayOfWeek.Friday,
				DayOfWeek.Saturday,
				DayOfWeek.Sunday,
			};
		/// <summary>
		/// La fecha de finalización de la programación
		/// </summary>
		public DateTime FechaFin { get; set; } = DateTime.Now;
		/// <summary>
		/// La fecha de inicio de la programación
		/// </summary>
		public DateTime FechaInicio { get; set; } = DateTime.Now;
		/// <summary>
		/// Identificador único
		/// </summary>
		public string Uid { get; } = Guid.NewGuid().ToString();

		/// <summary>
		/// Crear programacion a partir de uid existente
		/// </summary>
		/// <param name="uid"></param>
		public ProgramacionAcciones(string uid)
		{
			// The default-generated Uid is overwritten here so a stored programming keeps its
			// identity after reload.
			Uid = uid;
		}

		/// <summary>
		/// Informa si la programación está activa
		/// </summary>
		public bool Activado
		{
			get { return _activado; }
			set
			{
				// Assigning the same value raises no event, so handlers fire only on real changes.
				if (_activado == value)
				{
					return;
				}
				_activado = value;
				OnActivadoChanged();
			}
		}
		/// <summary>
		/// Evento lanzado cuando cambia el estado de Activado
		/// </summary>
		public event EventHandler ActivadoChanged;
		/// <summary>
		/// La descripción de la programación
		/// </summary>
		public string Descripcion { get; set; }
		/// <summary>
		/// Indica si hay un límite o no en la duración de la programación
		/// </summary>
		public bool HayFechasLimite { get; set; }
		/// <summary>
		/// La hora en la que inicia la programación
		/// </summary>
		public TimeSpan Inicio { get; set; }

		/// <summary>
		/// Realiza la comprobación de si la programación se ha de disparar o no en la fecha y hora indicadas
		/// </summary>
		/// <param name="horaFecha"></param>
		/// <returns></returns>
		public bool Comprobar(DateTime horaFecha)
		{
			// Disabled programmings never fire, whatever their dates or times.
			return (this.Activado
				&& FiltroProgramaciones.EstaEnFecha(horaFecha, this)
				&& FiltroProgramaciones.EstaEnHora(horaFecha.TimeOfDay, this));
		}

		/// <summary>
		/// Desencadena el evento ActivadoChanged
		/// </summary>
		private void OnActivadoChanged()
		{
			if (ActivadoChanged != null) ActivadoChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Construye una programacion vacía
		/// </summary>
		public ProgramacionAcciones ()
		{
			// This constructor leaves the generated Uid and sets the start hour to the current
			// time of day.
			Inicio = DateTime.Now.TimeOfDay;
		}
	}
}
