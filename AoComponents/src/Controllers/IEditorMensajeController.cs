/*
 * Controller for message editing: accept, cancel and refresh. It asynchronously selects an audio
 * file starting from the current one, looks up a device by MAC, creates a destination device for a
 * MAC, and selects actions.
 */
using AoComponents.Model;
using AoComponents.Model.Messages;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using System.Threading.Tasks;

namespace AoComponents.Controllers
{
    public interface IEditorMensajeController 
    {
        void AceptarCambios();
        void Cancelar();
        void RefrescarCambios();
		Task<ArchivoAudio> SeleccionarAudio(ArchivoAudio audioActual);
        IDevice DispositivoPorMac(string mac);
        AoComponents.Model.Devices.DeviceWithActions CreateNuevoDispositivoDestino(string mac);
        void SeleccionarAcciones();
    }
}
