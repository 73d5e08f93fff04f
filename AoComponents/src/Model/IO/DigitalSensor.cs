/*
 * Plain settable holder for a digital sensor's name, alias, active flag and activation, with no
 * logic of its own.
 */
using Evbeto.AIP.IO;

namespace AoComponents.Model.IO {

    public class DigitalSensor : IDigitalSensor {
        public SensorActivation Activation {
            get;
            set;
        }

        public string Alias {
            get;
            set;
        }

        public bool IsActive {
            get;
            set;
        }

        public string Name {
            get;
            set;
        }
    }
}
