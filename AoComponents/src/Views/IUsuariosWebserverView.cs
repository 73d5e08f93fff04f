using System.Collections.Generic;
using AoComponents.Model;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The users of a device web server.
    /// </summary>
    public interface IUsuariosWebserverView : IDialogView
    {
        bool AplicandoCambios { set; }
        string NombreWebserver { set; }
        IEnumerable<UsuarioWeb> Usuarios { get; set; }
    }
}
