/*
 * Controller for assigning a SIP server: refresh, accept, open device configuration.
 */
namespace AoComponents.Controllers
{
    public interface IAsignarServidorSipController
    {
        void RefrescarCambios();
        void AceptarCambios();
        void AbrirConfiguracionDispositivo();
    }
}
