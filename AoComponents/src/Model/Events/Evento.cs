using System;
using System.Collections.Generic;
using System.Linq;
using AoComponents.Model.Devices;

namespace AoComponents.Model.Events
{
    /// <summary>
    /// Modelo que representa un evento.
    /// </summary>
    public class Evento
    {
        /// <summary>
        /// Identificador único del evento.
        /// </summary>
        public string ID { get; set; } = System.Guid.NewGuid().ToString();

        /// <summary>
        /// Nombre asignado por el usuario al evento.
        /// </summary>
        public string Nombre { get; set; } = "";

        /// <summary>
        /// Verdadero si se ha habilitado el evento.
        /// </summary>
        public bool Activo { get; set; }

        /// <summary>
        /// Tipo de fuente de audio del evento.
        /// </summary>
        public TipoFuenteEvento TipoFuente { get; set; } = TipoFuenteEvento.ArchivoAudio;

        /// <summary>
        /// Ruta del archivo de audio que se emite al dispararse el evento. 
        /// Sólo válido cuando <see cref="TipoFuente"/> es <see cref="TipoFuenteEvento.ArchivoAudio"/>.
        /// </summary>
        public string Archivo { get; set; } = "";

        /// <summary>
        /// MAC del dispositivo que servirá el audio para el evento.
        /// Sólo válido cuando <see cref="TipoFuente"/> es <see cref="TipoFuenteEvento.Emisor"/>.
        /// </summary>
        public string MacEmisor { get; set; } = "";

        /// <summary>
        /// Calidad de audio del evento.
        /// </summary>
        public Calidad Calidad { get; set; } = Calidad.Media;

        /// <summary>
        /// Volumen general a aplicar en los canales de audio remotos.
        /// </summary>
        public int VolumenGeneral { get; set; }

        /// <summary>
        /// Modelo con los datos de la entrada que dispara el evento.
        /// </summary>
        public DisparoEvento Disparo { get; set; } = new DisparoEvento();

        /// <summary>
        /// Los dispositivos y las acciones a realizar cuando se produzca el evento.
        /// </summary>
        public DeviceWithActions[] Dispositivos { get; set; } = new DeviceWithActions[0];
    }

    /// <summary>
    /// Compares events field by field; IgnorarId compares content only, for matching events whose
    /// IDs differ.
    /// </summary>
    public class EventoEqualityComparer : IEqualityComparer<Evento>
    {
        private readonly bool ignorarId;

        public EventoEqualityComparer() : this(false)
        {

        }

        private IEqualityComparer<DeviceWithActions> DeviceWithActionsComparer =
            DeviceWithActionComparer.Default;

        private EventoEqualityComparer(bool ignorarId)
        {
            this.ignorarId = ignorarId;
        }

        public static EventoEqualityComparer IgnorarId
        {
            get
            {
                return new EventoEqualityComparer(true);
            }
        }

        public static EventoEqualityComparer Default
        {
            get
            {
                return new EventoEqualityComparer();
            }
        }

        public bool Equals(Evento x, Evento y)
        {
            // Reference check; it also returns true when both are null, while a single null throws
            // below.
            if(x == y)
            {
                return true;
            }

            if(!this.ignorarId && x.ID != y.ID)
            {
                return false;
            }

            if(x.Activo != y.Activo)
            {
                return false;
            }

            if(x.Archivo != y.Archivo)
            {
                return false;
            }

            if(x.MacEmisor != y.MacEmisor)
            {
                return false;
            }

            if(x.Nombre != y.Nombre)
            {
                return false;
            }

            if(x.TipoFuente != y.TipoFuente)
            {
                return false;
            }

            if(x.VolumenGeneral != y.VolumenGeneral)
            {
                return false;
            }

            if(x.Disparo.Duracion != y.Disparo.Duracion)
            {
                return false;
            }

            if(x.Disparo.MacDispositivo != y.Disparo.MacDispositivo)
            {
                return false;
            }

            if(x.Disparo.Sensor != y.Disparo.Sensor)
            {
                return false;
            }

            if(x.Disparo.Tipo != y.Disparo.Tipo)
            {
                return false;
            }

            if(x.Calidad != y.Calidad)
            {
                return false;
            }

            // Count check first because the intersection test below only shows that x's devices
            // are all found in y.
            if(x.Dispositivos.Count() != y.Dispositivos.Count())
            {
                return false;
            }

            if(!this.CompararDispositivos(x.Dispositivos, y.Dispositivos))
            {
                return false;
            }

            return true;
        }

        public int GetHashCode(Evento obj)
        {
            // Device hashes use their own GetHashCode, not DeviceWithActionsComparer, so equal
            // events may hash differently unless the two agree.
            return (ignorarId ? 0 : obj.ID.GetHashCode()) ^
                obj.Activo.GetHashCode() ^
                obj.Archivo.GetHashCode() ^
                obj.MacEmisor.GetHashCode() ^
                obj.Nombre.GetHashCode() ^
                (0x00FF0011 ^ (int)obj.TipoFuente) ^
                (0x00FFFF00 ^ obj.VolumenGeneral) ^
                (0x00FF0022 ^ (int)obj.Calidad) ^
                (0x00F00000 ^ (obj.Disparo.MacDispositivo?.GetHashCode() ?? 0)) ^
                (0x0F000010 ^ (obj.Disparo.Sensor?.GetHashCode() ?? 0)) ^
                (0x0F000020 ^ obj.Disparo.Duracion.GetHashCode()) ^
                (0x0F000040 ^ (int)obj.Disparo.Tipo) ^
                obj.Dispositivos.Aggregate((int)0x0A000000, (acc, d) => acc ^ d.GetHashCode());
        }

        private bool CompararDispositivos(IEnumerable<DeviceWithActions> dispositivos1, IEnumerable<DeviceWithActions> dispositivos2)
        {
            // Intersect removes duplicates, so a list with a repeated device fails against itself.
            return dispositivos1.Intersect(dispositivos2, DeviceWithActionsComparer).Count() == dispositivos1.Count();
        }
    }
}
