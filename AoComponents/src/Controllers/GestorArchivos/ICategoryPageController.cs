using TelveRel;

namespace AoComponents.Controllers.GestorArchivos
{
    /// <summary>
    /// A page of the remote file manager, shown in a tab titled by its display name.
    /// </summary>
    public interface ICategoryPageController : IHaveDisplayName
    {
    }
}
