/*
 * Shows one transfer: what it moves and to or from which device, its progress as a percentage, and
 * which of six states it is in, each state set by its own call.
 */
using TelveRel;

namespace AoComponents.Views.Panels
{
    /// <summary>
    /// One transfer of the file-transfer panel.
    /// </summary>
    public interface IListaTransferenciasItemView : IView
    {
        void ActualizarProgreso(int porcentaje);
        void ConfigurarDescargaAudio(string nombreDispositivo, string nombreAudio);
        void ConfigurarEnvioActualizacion(string nombreDispositivo, string version);
        void ConfigurarEnvioAudio(string nombreDispositivo, string nombreAudio);
        void ConfigurarEstadoCancelado();
        void ConfigurarEstadoEnCola();
        void ConfigurarEstadoError();
        void ConfigurarEstadoPausado();
        void ConfigurarEstadoTerminado();
        void ConfigurarEstadoTransfiriendo();
    }
}
