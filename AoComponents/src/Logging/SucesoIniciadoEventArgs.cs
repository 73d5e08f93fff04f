/*
 * Extends SucesoEventArgs with the event name and three device lists that sort devices into
 * accepted, failed and disconnected. The lists are public fields, created empty and filled by
 * whoever builds the args.
 */
using Evbeto.AIP;
using System;
using System.Collections.Generic;

namespace AoComponents.Logging
{
    public class SucesoIniciadoEventArgs : SucesoEventArgs
    {
        public List<IDevice> DispositivosAceptados;
        public List<IDevice> DispositivosError;
        public List<IDevice> DispositivoDesconectados;
        protected string _nombre;
        
        public SucesoIniciadoEventArgs(Guid uid, TipoSucesoFinito tipo, string nombre) :
            base(uid, tipo)
        {
            _nombre = nombre;
            // All three lists exist from construction, so handlers can iterate them without null
            // checks.
            DispositivosAceptados = new List<IDevice>();
            DispositivoDesconectados = new List<IDevice>();
            DispositivosError = new List<IDevice>();
        }

        public string Nombre
        {
            get
            {
                return _nombre;
            }
        }       
    }
}
