/*
 * Base message model with an identity, playback and volume settings, a source, a state and a
 * per-device action list. Subclasses may override Nombre, and other code reads the list through
 * ContieneDispositivo.
 */
using System;
using System.Linq;
using Evbeto.AIP.Helpers;

namespace Evbeto.AIP.Services.Models
{
    public class AoMensaje
    {
        public Guid ID = Guid.NewGuid();
        public int IDCore = -1;
        public bool Reproduciendose = false;
        public bool TieneVolumenGeneral = false;
        public EventSourceType TipoFuente;
        public int VolumenGeneral = 0;
        public AudioQuality Calidad;
        public string Fuente = string.Empty;
        public EstadoMensaje Estado;
        public DeviceActionsCollection Acciones = new DeviceActionsCollection();

        /// <summary>
        /// True when the source holds a MAC string, as judged by NetworkHelper.IsMacString.
        /// </summary>
        public bool EsFuenteEmisor
        {
            get
            {
                return NetworkHelper.IsMacString(Fuente);
            }
        }

        private string _nombre;

        public virtual string Nombre
        {
            get
            {
                return _nombre;
            }

            set
            {
                _nombre = value;
            }
        }

        public AoMensaje ClonarMensaje()
        {
            // This is a shallow copy: the clone keeps the same ID and shares the same Acciones
            // instance, so changing actions on one changes the other.
            return (AoMensaje)this.MemberwiseClone();
        }

        public bool ContieneDispositivo(string mac)
        {
            // Separators are stripped only from the argument, so "AA:BB:CC:DD:EE:FF" becomes
            // "AABBCCDDEEFF". Stored MACs must already be in that bare form to match, and the
            // comparison is case-sensitive.
            mac = mac.Replace(":", "").Replace("-", "");

            return this.Acciones.Any(ad => ad.MAC == mac);
        }
    }
}
