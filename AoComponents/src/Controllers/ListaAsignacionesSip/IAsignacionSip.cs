using Evbeto.AIP;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers.ListaAsignacionesSip
{
    /// <summary>
    /// One device's SIP assignment.
    /// </summary>
    public interface IAsignacionSip
    {
        /// <summary>
        /// Nombre perteneciente al dispositivo
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Dirección del servidor Sip
        /// </summary>
        string SipServer { get; }

        /// <summary>
        /// Nombre de la extensión
        /// </summary>
        string ExtensionName { get; }

        /// <summary>
        /// Lanza el diálogo de Asignación Sip
        /// </summary>
        void EditarAsignacionSip();

        /// <summary>
        /// Current SIP state of the device.
        /// </summary>
        SipState State { get; }
    }
}
