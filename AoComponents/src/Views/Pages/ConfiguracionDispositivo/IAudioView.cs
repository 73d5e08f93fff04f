/*
 * Lets the audio controllers push values to the audio page and read back what the user edited;
 * set-only members carry display state such as visibility, lists and errors, while get/set members
 * hold editable settings.
 */
using Evbeto.AIP;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// What the audio controllers (receiver, emitter, microphone, SPL) set and read on the audio page.
    /// </summary>
    public interface IAudioView : IView
    {
        /// <summary>
        /// Set-only: the page receives the list of microphone files but does not report it back.
        /// </summary>
        string[] ArchivosMicrofono { set; }
        bool DingDongVisible { set; }
        bool EntradaAuxiliarActivada { get; set; }
        bool EntradaAuxiliarVisible { get; set; }
        bool ErrorRelacionNoDefinida { set; }
        bool EsVolumenAutomaticoPorSpl { get; set; }
        int GananciaSonometro { get; set; }
        bool GananciaSonometroVisible { get; set; }
        bool HayVolumenCaptura { set; }
        decimal IncrementosVolumenCaptura { set; }
        LatencyLevel LatenciaVoIP { get; set; }
        bool LatenciaVoIPVisible { set; }
        /// <summary>
        /// Takes one of SoloGeneral, PorAcciones or AutomaticoPorSpl from ModoVolumenReceptor.
        /// </summary>
        ModoVolumenReceptor ModoVolumen { get; set; }
        bool ModoVolumenVisible { set; }
        string NombreSplAsociado { set; }
        string PostMensajeChime { get; set; }
        string PostVozChime { get; set; }
        string PrevMensajeChime { get; set; }
        string PrevVozChime { get; set; }
        bool VolumenAutomaticoPorSplVisible { set; }
        int VolumenCaptura { get; set; }
        int VolumenEventos { get; set; }
        int VolumenGeneral { get; set; }
        bool VolumenGeneralVisible { set; }
        int VolumenMensajes { get; set; }
        int VolumenVoIP { get; set; }
        bool VolumenesVisibles { get; set; }
    }
}
