using TelveRel;

namespace AoComponents.Views.ListaSucesos
{
    /// <summary>
    /// The window of the occurrences running on the network.
    /// </summary>
    public interface IListaSucesosRedView : IView
    {

    }
}
