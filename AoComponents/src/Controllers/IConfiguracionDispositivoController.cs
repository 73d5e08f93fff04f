/*
 * Controller for device configuration dialog: accept, apply, cancel and refresh changes.
 */
namespace AoComponents.Controllers
{
    public interface IConfiguracionDispositivoController
    {
        void Aceptar();
        void Aplicar();
        void Cancelar();
        void RefrescarCambios();
    }
}
