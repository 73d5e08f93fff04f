/*
 * An instant message whose name is always derived from its source path: the file name without its
 * extension.
 */
using System.IO;

namespace Evbeto.AIP.Services.Models
{
    public class AoInstantaneo: AoMensaje
    {
        public override string Nombre
        {
            get
            {
                return Path.GetFileNameWithoutExtension(this.Fuente);
            }
        }
    }
}
