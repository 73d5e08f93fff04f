/*
 * Audio values of the Sonora speaker page, set and read by its controller, with errors reported
 * through IHasErrorFields.
 */
using System.Collections.Generic;
using Evbeto.AIP;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The audio page of the Sonora speakers.
    /// </summary>
    public interface ISonoraAudioView : IView, IHasErrorFields
    {
        bool EntradaAuxiliarActivada { get; set; }
        bool EntradaAuxiliarVisible { get; set; }
        int GananciaSonometro { get; set; }
        bool GananciaSonometroVisible { get; set; }
        LatencyLevel LatenciaVoIP { get; set; }
        ModoVolumenReceptor ModoVolumen { get; set; }
        /// <summary>
        /// The SPL relation values as a sequence of VolumeDBValue, replaced and read as a whole.
        /// </summary>
        IEnumerable<VolumeDBValue> ValoresRelacionSpl { get; set; }
        int VolumenEventos { get; set; }
        int VolumenGeneral { get; set; }
        int VolumenMensajes { get; set; }
        int VolumenVoIP { get; set; }
    }
}
