/*
 * Declares what the scheduled-message editor exchanges with its controller. It covers the audio
 * and its optional opening and closing clips, days, time window and repeat interval, date limits,
 * quality, volume, target actions and validation errors. Set-only members such as
 * CargandoDesdeControlador and SoportaAudioPrevioCierre are pushed into the view and can't be read
 * back.
 */
using System;
using System.Collections.Generic;
using AoComponents.Model;
using AoComponents.Model.Devices;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The editor of a scheduled message.
    /// </summary>
    public interface IEditorMensajeView : IDialogView
    {
        IEnumerable<DeviceWithActions> Acciones { get; set; }
        ArchivoAudio Audio { get; set; }
        string AudioCierre { get; set; }
        string AudioPrevio { get; set; }
        Calidad Calidad { get; set; }
        bool CargandoDesdeControlador { set; }
        DiasSemana[] Dias { get; set; }
        /// <summary>
        /// Same shape as IHasErrorFields.Errors: each field name maps to its error texts.
        /// </summary>
        IDictionary<string, string[]> Errores { get; set; }
        bool EsAudioLocal { get; set; }
        bool EsCiclo { get; set; }
        bool EsLimitadoEnFechas { get; set; }
        DateTime FechaFin { get; set; }
        DateTime FechaInicio { get; set; }
        TimeSpan FinPeriodo { get; set; }
        bool HayCambios { get; set; }
        TimeSpan Inicio { get; set; }
        TimeSpan IntervaloPeriodo { get; set; }
        /// <summary>
        /// Nullable, so the type allows a message with no duration limit.
        /// </summary>
        TimeSpan? LimiteDuracion { get; set; }
        string NombreMensaje { get; set; }
        bool SoportaAudioPrevioCierre { set; }
        bool SoportaLimiteDuracion { get; set; }
        int VolumenEspecial { get; set; }
    }
}
