/*
 * Error values of the messages store; Unknown, being 0, is the default.
 */
namespace AoComponents.Services.Mensajes
{
    public enum MensajesStoreError
    {
        Unknown,
        NoResponse,
        AccessDenied
    }
}
