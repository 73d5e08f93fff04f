/*
 * Controller for webserver users: create, change password, delete, and whether a restart is
 * needed.
 */
using System.Windows.Forms;

namespace AoComponents.Controllers
{
    public interface IUsuariosWebserverController
    {
        bool NecesitaReiniciar { get; }

        void NuevoUsuario(string usuario, string password);
        void CambiarPassword(string usuario, string password);
        void BorrarUsuario(string usuario);
    }
}
