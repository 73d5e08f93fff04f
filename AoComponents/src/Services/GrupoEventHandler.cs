/*
 * Signature of handlers that receive the sender and a GrupoEventArgs.
 */
namespace AoComponents.Services
{
    public delegate void GrupoEventHandler(object sender, GrupoEventArgs e);
}
