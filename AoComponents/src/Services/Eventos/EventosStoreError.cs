/*
 * Error values of the events store; Desconocido, being 0, is the default.
 */
namespace AoComponents.Services.Eventos
{
    public enum EventosStoreError
    {
        Desconocido,
        NoResponse,
        AccessDenied
    }
}
