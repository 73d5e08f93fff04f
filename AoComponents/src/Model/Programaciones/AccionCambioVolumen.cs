/*
 * Scheduled volume action for a set of devices, holding a value that is read according to Modo.
 * Equality requires the same value, the same mode and an equal device collection. Clone copies
 * value and mode and builds a new device collection from the current devices.
 */
using System;
using System.Collections.Generic;

namespace AoComponents.Model.Programaciones {
    public class AccionCambioVolumen : AccionProgramacion {
        DispositivosCollection _dispositivos = new DispositivosCollection();

        public AccionCambioVolumen() {
        }

        /// <summary>
        /// Only Valor is set here; Modo keeps its default.
        /// </summary>
        public AccionCambioVolumen(int volumen, IEnumerable<Dispositivo> dispositivos) {
            Valor = volumen;
            _dispositivos.AddRange(dispositivos);
        }

        public IList<Dispositivo> Dispositivos {
            get { return _dispositivos; }
        }

        public ModoCambioVolumen Modo { get; set; }


        /// <summary>
        /// Valor de acuerdo a Modo
        /// ABSOLUTE: El de volumen
        /// DELTA: Incremento del volumen, puede ser negativo
        /// </summary>
        public int Valor { get; set; }

        public override object Clone() {
            return new AccionCambioVolumen() {
                Valor = Valor,
                Modo = Modo,
                _dispositivos = new DispositivosCollection(Dispositivos)
            };
        }

        public override bool Equals(AccionProgramacion obj) {
            if(obj is AccionCambioVolumen other) {
                if(Valor != other.Valor ) {
                    return false;
                }

                // The same Valor under different modes is unequal, because mode changes what the
                // value means.
                if(Modo != other.Modo ) {
                    return false;
                }

                if(!_dispositivos.Equals(other.Dispositivos)) {
                    return false;
                }

                return true;
            }
            return false;
        }
    }
}
