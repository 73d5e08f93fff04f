/*
 * Lists what a controller can set and read on the dialog that links one player to a sound-level
 * meter. Set-only members carry display state, such as the player name, the Accept switch and the
 * meter error, while get-and-set members carry the edited values.
 */
using System.Collections.Generic;
using AoComponents.Model;
using Evbeto.AIP;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// Links a player to a sound-level meter and edits its automatic volume.
    /// </summary>
    public interface IConfigurarReceptorSonometroView : IDialogView
    {
        bool CanChangeSplDevice { set; }
        bool ErrorSonometroNoEncontrado { set; }
        ushort LimiteBDsEventos { get; set; }
        ushort LimiteBDsMensajes { get; set; }
        ushort LimiteBDsMusicaFondo { get; set; }
        ushort LimiteBDsVoip { get; set; }
        bool ModoDinamico { get; set; }
        string NombreReceptor { set; }
        bool PuedeAceptar { set; }
        uint SensibilidadAutoAjuste { get; set; }
        uint SensibilidadLimitador { get; set; }
        Dispositivo SonometroSeleccionado { get; set; }
        Dispositivo[] Sonometros { get; set; }
        /// <summary>
        /// Getter only: the list is handed out and edited in place, never replaced.
        /// </summary>
        IList<DBVolumenModel> Valores { get; }
        AudioVolume VolumenEventos { get; set; }
        AudioVolume VolumenGeneral { get; set; }
        AudioVolume VolumenMensajes { get; set; }
        AudioVolume VolumenVoip { get; set; }
    }
}
