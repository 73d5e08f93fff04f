/*
 * The controller pushes state through set-only flags, while the messages and the audio files in
 * use arrive through the two load methods.
 */
using System.Collections.Generic;
using AoComponents.Model;
using AoComponents.Model.Messages;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The list of scheduled messages.
    /// </summary>
    public interface IListaMensajesProgramadosView : IDialogView
    {
        bool Ocupado { set; }
        bool ServicioHabilitado { set; }
        bool SoportaHabilitarServicio { set; }
        void CargarArchivosUsados(IEnumerable<ArchivoAudio> archivos);
        void CargarMensajes(IEnumerable<MensajeProgramado> mensajes);
    }
}
