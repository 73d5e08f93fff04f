/*
 * Scheduled action that switches a set of devices to a channel. Equality needs the same channel Id
 * and a device collection that DispositivosCollection.Equals accepts. Clone builds a new device
 * collection but shares the Canal object.
 */
using System;
using System.Collections.Generic;

namespace AoComponents.Model.Programaciones {
    public class AccionCambioCanal : AccionProgramacion {
        DispositivosCollection _dispositivos = new DispositivosCollection();

        public AccionCambioCanal() {
        }

        public AccionCambioCanal(Canal canal, IEnumerable<Dispositivo> dispositivos) {
            Canal = canal;
            _dispositivos.AddRange(dispositivos);
        }


        public Canal Canal { get; set; }

        public IList<Dispositivo> Dispositivos {
            get { return _dispositivos; }
        }

        public override bool Equals(AccionProgramacion obj) {
            if(obj is AccionCambioCanal other) {
                // Channels are compared by Id only; other Canal fields are ignored, and a null
                // Canal on either side throws.
                if(this.Canal.Id != other.Canal.Id) {
                    return false;
                }

                if(!_dispositivos.Equals(other.Dispositivos)) {
                    return false;
                }

                return true;
            };
            return false;
        }

        public override object Clone() {
            return new AccionCambioCanal() {
                Canal = this.Canal,
                _dispositivos = new DispositivosCollection(Dispositivos)
            };
        }
    }
}
