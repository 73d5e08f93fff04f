/*
 * Controller for a SIP generator assistant whose only action is ApplyChanges.
 */
namespace AoComponents.Controllers
{
    public interface IAsistenteGeneradorSipController
    {
        void ApplyChanges();
    }
}
