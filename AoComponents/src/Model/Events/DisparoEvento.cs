using System;
using AoComponents.Model.IO;

namespace AoComponents.Model.Events
{
    /// <summary>
    /// Modelo que representa la información sobre un disparo de evento.
    /// </summary>
    public class DisparoEvento
    {
        /// <summary>
        /// Duración del evento disparado en tipo <see cref="TipoDisparoEvento.PulsoDuracionTiempo"/>
        /// </summary>
        public TimeSpan Duracion { get; set; }

        /// <summary>
        /// MAC del dispositivo en el que se produce la entrada que dispara el evento.
        /// </summary>
        public string MacDispositivo { get; set; }

        /// <summary>
        /// Nombre de la señal de entrada.
        /// </summary>
        public string Sensor { get; set; }

        /// <summary>
        /// Tipo de disparo del evento.
        /// </summary>
        public TipoDisparoEvento Tipo { get; set; }
    }
}
