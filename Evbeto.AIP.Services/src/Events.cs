using Evbeto.AIP.Services.Models;
using System;

namespace Evbeto.AIP.Services
{
	#region EventArgs

	/// <summary>Datos del evento ProgramadorMensajeAceptado</summary>
	public class AoMensajeProgramadoAceptadoEventArgs : AoMensajeProgramadoEventArgs
	{
		/// <summary>Dispositivo de audio donde se ha reproducido el mensaje</summary>
		public readonly IDevice Dispositivo;
		/// <summary>Indica que el mensaje se está reproduciendo en este instante</summary>
		public readonly bool ReproduciendoAhora;

		/// <summary>Constructor</summary>
		public AoMensajeProgramadoAceptadoEventArgs(AoMensajeProgramado mensaje, IDevice dispositivo, bool reproduciendo) 
			: base(mensaje)
		{ 
			Dispositivo = dispositivo;
			// The two-argument constructor always passes true here.
			ReproduciendoAhora = reproduciendo;
		}
		/// <summary>Constructor sobrecargado</summary>
		/// <remarks>Asume que el mensaje está siendo reproducido</remarks>
		public AoMensajeProgramadoAceptadoEventArgs(AoMensajeProgramado mensaje, IDevice dispositivo) 
			: this(mensaje, dispositivo, true)
		{ }
	}

	/// <summary>Datos del evento ProgramadorMensajeError</summary>
	public class AoMensajeProgramadoErrorEventArgs : AoMensajeProgramadoEventArgs
	{
		/// <summary>Indica si el fallo es por haberse indicado un puerto inexistente o desactivado</summary>
		public readonly bool ErrorPuertos;
		/// <summary>Indica si el fallo se ha producido porque se ha canelado la planificación por haberse alcanzado el máximo de mensajes
		/// soportados por el Programador</summary>
		public readonly bool ErrorMaxMensajes;
		/// <summary>Indica si se ha cancelado la programación porque el archivo no existe.</summary>
		public readonly bool ErrorArchivo;

		/// <summary>Constructor sobrecargado</summary>
		public AoMensajeProgramadoErrorEventArgs(AoMensajeProgramado msj) : this(msj, false, false, false)
		{ }
		/// <summary>Constructor completo</summary>
		public AoMensajeProgramadoErrorEventArgs(AoMensajeProgramado msj, bool errPuertos, bool errMaxMensajes, bool errArchivo) 
			: base(msj)
		{
			// The three flags are independent and may all be false, as the one-argument
			// constructor leaves them, so handlers cannot assume one cause is set.
			ErrorPuertos = errPuertos;
			ErrorMaxMensajes = errMaxMensajes;
			ErrorArchivo = errArchivo;
		}
	}

	/// <summary>Datos genéricos del evento de programador de mensajes</summary>
	public class AoMensajeProgramadoEventArgs: EventArgs
    {
		/// <summary>Mensaje</summary>
		public readonly AoMensajeProgramado Mensaje;

		/// <summary>Constructor</summary>
		public AoMensajeProgramadoEventArgs(AoMensajeProgramado mensaje)
		{
			// The handlers get a copy, so changes they make never reach the scheduled message. A
			// null message throws here, and a clone of another type fails the cast.
			Mensaje = (AoMensajeProgramado)mensaje.ClonarMensaje();
		}
	}
	#endregion
}
