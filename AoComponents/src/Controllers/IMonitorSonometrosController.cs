/*
 * Controller for a sound level meter monitor view that selects one Sonometro.
 */
using System.Windows.Forms;
using AoComponents.Model;
using AoComponents.Views;
using TelveRel;

namespace AoComponents.Controllers
{
    public interface IMonitorSonometrosController : IController<IMonitorSonometrosView>
    {
        void Seleccionar(Sonometro sonometro);
    }
}
