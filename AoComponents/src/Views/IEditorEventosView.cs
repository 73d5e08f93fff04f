/*
 * Declares what the sensor-event editor exchanges with its controller. Read-write properties carry
 * the event's fields, such as name, source, trigger, audio, quality, duration and actions, both
 * ways. Set-only ones, such as CargandoDesdeControlador, HayCambios and the sensor and emitter
 * names, are pushed into the view and can't be read back.
 */
using System;
using System.Collections.Generic;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The editor of a sensor-triggered event.
    /// </summary>
    public interface IEditorEventosView : IDialogView
    {
        DeviceWithActions[] Acciones { get; set; }
        string Audio { get; set; }
        Calidad Calidad { get; set; }
        bool CargandoDesdeControlador { set; }
        TimeSpan Duracion { get; set; }
        /// <summary>
        /// Same shape as IHasErrorFields.Errors: each field name maps to its error texts.
        /// </summary>
        IDictionary<string, string[]> Errores { get; set; }
        bool EsAudioLocal { set; }
        bool EsNuevoEvento { get; set; }
        bool HayCambios { set; }
        string Nombre { get; set; }
        string NombreDispositivoSensor { set; }
        string NombreEmisor { set; }
        string SensorActual { get; set; }
        /// <summary>
        /// The choice read back through SensorActual sits beside this list.
        /// </summary>
        string[] SensoresDisponibles { get; set; }
        TipoDisparoEvento TipoDisparo { get; set; }
        TipoFuenteEvento TipoFuente { get; set; }
        int VolumenGeneral { get; set; }
    }
}
