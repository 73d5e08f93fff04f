/*
 * Signature of handlers that receive the sender and a ProgramacionesEventArgs.
 */
namespace AoComponents.Services
{
    public delegate void ProgramacionesEventHandler(object sender, ProgramacionesEventArgs e);
}
