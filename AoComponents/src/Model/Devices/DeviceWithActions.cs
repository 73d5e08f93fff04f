using System.Collections.Generic;
using static ZenteTo.ZenteToSet;
using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Model.Devices {
    /// <summary>
    /// Display model of a device and the actions that can be chosen on it.
    /// </summary>
    public class DeviceWithActions {
        /// <summary>
        /// MAC del dispositivo.
        /// </summary>
        public string MAC { get; set; }

        /// <summary>
        /// Nombre con el que se muestra por pantalla al dispositivo.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Set by callers. The builder never fills it in.
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// Acciones permitidas en el dispositivo.
        /// </summary>
        public List<DeviceAction> Actions { get; set; }
    }
}
