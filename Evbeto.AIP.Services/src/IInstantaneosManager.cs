using System;
using Evbeto.AIP.Services.Events;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public delegate void AoInstantaneoEventHandler(object sender, AoInstantaneoEventArgs e);
    public delegate void AoInstantaneoTerminadoEventHandler(object sender, AoInstantaneoTerminadoEventArgs e);
    public delegate void AoInstantaneoAceptadoEventHandler(object sender, AoInstantaneoAceptadoEventArgs e);

    /// <summary>
    /// Contract for the manager of instant messages.
    /// </summary>
    public interface IInstantaneosManager
    {
        /// <summary>
        ///  Comienza la reproducción de un mensaje instantáneo.
        /// </summary>
        /// <param name="dispositivos">Array de dispositivos en los que se reproducirá el mensaje instantáneo</param>
        /// <param name="nombre">Nombre dado al mensaje (nombre del fichero mp3 a reproducir)</param>
        /// <param name="archivo">Ruta al archivo de audio</param>
        /// <param name="calidad">Calidad del mensaje Instantáneo</param>
        /// <param name="activarVolumenEspecia">Indica si la reproducción de este mensaje instantáneo se realizará a un volumen determinado</param>
        /// <param name="volumenEspecial">Volumen con el que se reproducirá el mensaje</param>
        /// <returns>
        ///  Devuelve el ID del mensaje.
        /// </returns>
        Int32 EnviarInstantaneo(DeviceActions[] dispositivos, string nombre, string archivo, AudioQuality calidad, bool activarVolumenEspecia, Int32 volumenEspecial);

        /// <summary>
        ///  Cancela la reproducción de un mensaje instantáneo
        /// </summary>
        /// <param name="idCore">ID del Core correspondiente al mensaje instantáneo</param>
        /// <returns>
        ///  Devuelve si se ha cancelado correctamente la reproducción del mensaje instantáneo
        /// </returns>
        Boolean PararInstantaneo(Guid idCore);

        /// <summary>
        ///  Obtiene un mensaje instantáneo.
        /// </summary>
        /// <param name="idCore">ID del Core correspondiente al mensaje instantáneo.</param>
        /// <returns>
        ///  Instancia de AoInstantaneo encontrada o null si no existe.
        /// </returns>
        AoInstantaneo InstantaneoReproduciendosePorID(Guid idCore);

        /// <summary>
        ///  Lista los mensajes instantáneos en reproducción.
        /// </summary>
        /// <returns>
        ///  Array con los mensajes instantáneos en reproducción.
        /// </returns>
        AoInstantaneo[] InstantaneosSonando();

        /// <summary>
        ///  Evento que se dispara cuando un mensaje instantáneo comienza a reproducirse.
        /// </summary>
        event AoInstantaneoEventHandler InstantaneoIniciado;

        /// <summary>
        ///  Evento que se dispara cuando un mensaje instantáneo termina de reproducirse.
        /// </summary>
        event AoInstantaneoTerminadoEventHandler InstantaneoTerminado;

        /// <summary>
        ///  Evento que se dispara cuando un mensaje instantáneo es aceptado.
        /// </summary>
        event AoInstantaneoAceptadoEventHandler InstantaneoAceptado;
    }
}
