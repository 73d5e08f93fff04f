using Evbeto.AIP;
using Evbeto.AIP.Web;
using System.Collections.Generic;

namespace AoComponents.Model
{
    /// <summary>
    /// Clase que representa un usuario web.
    /// </summary>
    public class UsuarioWeb
    {
        /// <summary>
        /// El nombre del usuario.
        /// </summary>
        public string Nombre { get; set; }
        /// <summary>
        /// Contraseña del usuario
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Crea un UsuarioWeb a partir de un usuario web del dispositivo.
        /// </summary>
        /// <returns></returns>
        public static UsuarioWeb From(Evbeto.AIP.Web.User usuario)
        {
            return new UsuarioWeb
            {
                Nombre = usuario.Name,
                Password = usuario.Password
            };
        }
    }

    /// <summary>
    /// Comparador para UsuarioWeb
    /// </summary>
    public class UsuarioWebComparer : IEqualityComparer<UsuarioWeb>
    {
        /// <summary>
        /// Compara si las propiedades de X e Y
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool Equals(UsuarioWeb x, UsuarioWeb y)
        {
            // Names match ignoring case but passwords must match exactly, so "Admin" and "admin"
            // with the same password are equal.
            return System.String.Compare(x.Nombre, y.Nombre, System.StringComparison.InvariantCultureIgnoreCase) == 0 &&
                   System.String.Compare(x.Password, y.Password, System.StringComparison.InvariantCulture) == 0;
        }

        /// <summary>
        /// El hashcode del usuario
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetHashCode(UsuarioWeb obj)
        {
            // This hash ignores name case to match Equals, and a null
            // name or password throws.
            return System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.Nombre) ^
                   System.StringComparer.InvariantCulture.GetHashCode(obj.Password);
        }
    }
}
