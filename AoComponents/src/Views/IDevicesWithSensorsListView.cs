using System.Collections.Generic;
using AoComponents.Views.Sensors;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The devices that have sensors, with their live values.
    /// </summary>
    public interface IDevicesWithSensorsListView : IDialogView
    {
        IReadOnlyCollection<IDeviceWithSensors> Devices { set; }
    }
}
