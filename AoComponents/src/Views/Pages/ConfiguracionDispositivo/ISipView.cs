/*
 * SIP client settings that the controller sets and reads, plus the connection state it only sets.
 */
using System;
using AoComponents.Model;
using Evbeto.AIP;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The SIP client page.
    /// </summary>
    public interface ISipView : IView, IHasErrorFields
    {
        bool EstaActivado { get; set; }
        SipState EstadoConexion { set; }
        string IP { get; set; }
        string Password { get; set; }
        UInt16 Puerto { get; set; }
        /// <summary>
        /// Audio port range bounds, each a UInt16 from 0 to 65535.
        /// </summary>
        UInt16 PuertoAudioFin { get; set; }
        UInt16 PuertoAudioInicio { get; set; }
        RelayActivation[] Reles { get; set; }
        string Usuario { get; set; }
        int Volumen { get; set; }
    }
}
