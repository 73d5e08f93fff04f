/*
 * Event data that mirrors SucesoPuntual's type, device, stream and payload, but has no identifier
 * or timestamp. All values are set at construction and are read-only.
 */
using Evbeto.AIP;
using System;

namespace AoComponents.Logging
{
    public class SucesoPuntualEventArgs : EventArgs
    {
        protected TipoSucesoPuntual _tipo;
        protected IDevice _dispositivo;
        protected IAudioStream _canal;
        protected string _data;

        /// <summary>
        /// This constructor takes the stream before the device, the reverse of SucesoPuntual's
        /// constructors, so positional arguments must be swapped when converting between the two.
        /// The payload defaults to an empty string.
        /// </summary>
        public SucesoPuntualEventArgs(TipoSucesoPuntual tipo, IAudioStream canal, IDevice dispositivo)
            : this(tipo, canal, dispositivo, "")
        { 
        }

        public SucesoPuntualEventArgs(TipoSucesoPuntual tipo, IAudioStream canal, IDevice dispositivo, string data)
        {
            _tipo = tipo;
            _canal = canal;
            _dispositivo = dispositivo;
            _data = data;
        }

        public TipoSucesoPuntual Tipo
        {
            get
            {
                return _tipo;
            }
        }

        public IDevice Dispositivo
        {
            get
            {
                return _dispositivo;
            }
        }
        public IAudioStream Canal
        {
            get
            {
                return _canal;
            }
        }

        public string Data
        {
            get
            {
                return _data;
            }
        }
    }
}
