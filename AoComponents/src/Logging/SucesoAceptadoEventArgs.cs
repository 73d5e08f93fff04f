/*
 * Extends SucesoEventArgs with one device and a flag telling whether playback is happening now.
 * Both are fixed at construction and read-only.
 */
using Evbeto.AIP;
using System;

namespace AoComponents.Logging
{
    public class SucesoAceptadoEventArgs : SucesoEventArgs
    {
        protected bool _reproduciendoAhora;
        protected IDevice _dispositivo;

        /// <summary>
        /// UID and tipo go to the base, whose only constructor requires them.
        /// </summary>
        public SucesoAceptadoEventArgs(Guid uid, TipoSucesoFinito tipo, IDevice dispositivo, bool reproduciendoAhora)
            : base(uid, tipo)
        {
            _reproduciendoAhora = reproduciendoAhora;
            _dispositivo = dispositivo;
        }

        public bool ReproduciendoAhora
        {
            get 
            {
                return _reproduciendoAhora;
            }
        }

        public IDevice Dispositivo
        {
            get 
            {
                return _dispositivo;
            }
        }
    }
}
