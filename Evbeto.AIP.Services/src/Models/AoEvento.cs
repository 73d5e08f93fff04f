/*
 * Models an event as a message with extra flags (active, pulse, track-length duration), a
 * triggering device, a sensor name and a duration. It answers per-device questions by scanning its
 * action list by MAC, and orders events by their Guid ID.
 */
using System;
using System.Linq;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;

namespace Evbeto.AIP.Services.Models
{
    public class AoEvento : AoMensaje, IComparable, IComparable<AoEvento>
    {
        public string Descripcion = "";
        public bool Activo = false;
        public bool EsDuracionPista = false;
        public bool EsPulso = false;
        public string DispositivoDisparador = "";
        public string NombreSensor
        {
            get;
            set;
        }

        public DeviceActions AccionesDispositivo(string mac)
        {
            // The first action entry whose MAC matches exactly is returned, or null when none
            // does. Unlike ContieneDispositivo, separators are not stripped here.
            foreach (DeviceActions a in this.Acciones)
            {
                if (a.MAC == mac)
                {
                    return a;
                }
            }

            return null;
        }

        public int CompareTo(object other)
        {
            AoEvento ev = other as AoEvento;

            if (ev != null)
            {
                return this.CompareTo(ev);
            }

            // Anything that is not an AoEvento, null included, compares as smaller, so this event
            // sorts after it.
            return 1;
        }

        public int CompareTo(AoEvento other)
        {
            // Order depends on the ID only, so two events tie only when they share an ID.
            return this.ID.CompareTo(other.ID);
        }

        public bool ContieneDispositivoAudio(string mac)
        {
            // Only the first entry for the MAC is consulted; its PlayAudio is returned even if
            // later entries for the same MAC differ.
            foreach (DeviceActions a in this.Acciones)
            {
                if (a.MAC == mac)
                {
                    return a.PlayAudio;
                }
            }

            return false;
        }

        public TimeSpan Duracion = TimeSpan.Zero;

        public bool ContieneRele(string mac, string nombreRele)
        {
            // Any entry for the MAC that lists the relay name is enough.
            return Acciones.Any(a => a.MAC == mac && a.Relays.Contains(nombreRele));
        }

        public override string ToString()
        {
            return string.Format("{0} <{1}>", this.Nombre, this.ID);
        }
    }
}
