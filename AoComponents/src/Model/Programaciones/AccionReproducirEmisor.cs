/*
 * Scheduled action that makes a set of devices play an emitter. Equality needs the same emitter
 * MAC and an equal device collection. Clone shares the emitter object and builds a new device
 * collection.
 */
using System;
using System.Collections.Generic;

namespace AoComponents.Model.Programaciones {
    public class AccionReproducirEmisor : AccionProgramacion {
        DispositivosCollection _dispositivos = new DispositivosCollection();

        public AccionReproducirEmisor() {
        }

        public AccionReproducirEmisor(Dispositivo emisor, IEnumerable<Dispositivo> dispositivos) {
            Emisor = emisor;
            _dispositivos.AddRange(dispositivos);
        }
        /// <summary>
        /// Emisor que se va a activar.
        /// </summary>
        public Dispositivo Emisor { get; set; }

        public IList<Dispositivo> Dispositivos {
            get { return _dispositivos; }
        }

        public override bool Equals(AccionProgramacion obj) {
            if(obj is AccionReproducirEmisor other) {

                // Emitters match by MAC alone, the same key the builder groups on; a null Emisor
                // on either side throws.
                if(Emisor.MAC != other.Emisor.MAC) {
                    return false;
                }

                if(!_dispositivos.Equals(other.Dispositivos)) {
                    return false;
                }

                return true;
            }
            return false;
        }

        public override object Clone() {
            return new AccionReproducirEmisor() {
                Emisor = Emisor,
                _dispositivos = new DispositivosCollection(Dispositivos)
            };
        }
    }
}
