
namespace AoComponents.Controllers.Sensors
{
    /// <summary>
    /// The controller of the sensors view.
    /// </summary>
    public interface IListaSensoresController
    {
    }
}
