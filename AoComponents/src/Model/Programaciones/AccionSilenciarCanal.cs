/*
 * Scheduled action that mutes the channel on a set of devices. It holds only the device
 * collection, so equality and cloning depend on that alone.
 */
using System;
using System.Collections.Generic;

namespace AoComponents.Model.Programaciones {
    public class AccionSilenciarCanal : AccionProgramacion {
        DispositivosCollection _dispositivos = new DispositivosCollection();

        public AccionSilenciarCanal() {
        }

        public AccionSilenciarCanal(IEnumerable<Dispositivo> dispositivos) {
            _dispositivos.AddRange(dispositivos);
        }

        public IList<Dispositivo> Dispositivos {
            get { return _dispositivos; }
        }

        public override object Clone() {
            return new AccionSilenciarCanal() {
                _dispositivos = new DispositivosCollection(Dispositivos)
            };
        }

        public override bool Equals(AccionProgramacion obj) {
            if(obj is AccionSilenciarCanal other) {
                // With no other state, two instances are equal exactly when their device
                // collections are.
                if(!_dispositivos.Equals(other.Dispositivos)) {
                    return false;
                }

                return true;
            };
            return false;
        }
    }
}
