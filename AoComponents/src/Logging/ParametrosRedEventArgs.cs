/*
 * Carries a device's IP address, mask, gateway and DHCP flag as event data. The strings are stored
 * as given, without parsing or validation. Only the device reference can be changed after
 * construction.
 */
using System;

namespace AoComponents.Logging
{
    public class ParametrosRedEventArgs : EventArgs
    {
        protected string _ip;
        protected string _mascaraRed;
        protected string _puertaEnlace;
        protected bool _dhcp;
    	protected Evbeto.AIP.IDevice _dispositivo;


        /// <summary>
        /// The argument order puts the gateway before the mask, unlike the field order, so
        /// positional callers must pass puertaEnlace third and mascaraRed fourth.
        /// </summary>
        public ParametrosRedEventArgs(Evbeto.AIP.IDevice dispositivo, string ip, string puertaEnlace, string mascaraRed, bool dhcp)
        {
            _dispositivo = dispositivo;
            _ip = ip;
            _mascaraRed = mascaraRed;
            _puertaEnlace = puertaEnlace;
            _dhcp = dhcp;
        }

        public string IP
        {
            get
            {
                return _ip;
            }
        }

        public string MascaraRed
        {
            get
            {
                return _mascaraRed;
            }
        }

        public string PuertaEnlace
        {
            get
            {
                return _puertaEnlace;
            }
        }

        public bool DHCP
        {
            get
            {
                return _dhcp;
            }
        }

        public Evbeto.AIP.IDevice Dispositivo
        {
            get
            {
                return _dispositivo;
            }
			// This is the only setter, so a handler can point the args at another device while the
			// network values stay fixed.
			set
			{
				_dispositivo = value;
			}
        }
    }
}
