/*
 * Controller for a player activation dialog: device name, activate, cancel and refresh.
 */
namespace AoComponents.Controllers
{
    public interface IActivacionGatePlayerController
    {
        string NombreDispositivo { get; }

        void ActivarPlayer();

        void Cancelar();

        void RefrescarCambios();
    }
}
