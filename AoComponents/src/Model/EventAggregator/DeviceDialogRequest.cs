using Evbeto.AIP;

namespace AoComponents.Model.EventAggregator
{
    /// <summary>
    /// Published to ask the main window to open a device's dialog.
    /// </summary>
    public class DeviceDialogRequest
    {
        public IDevice Device { get; set; }
        public DeviceDialog Dialog { get; set; }
    }
}
