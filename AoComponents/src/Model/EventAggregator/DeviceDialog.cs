/*
 * Which device dialog to open: configuration or notifications.
 */
namespace AoComponents.Model.EventAggregator
{
    public enum DeviceDialog
    {
        Configuration,
        Notifications
    }
}
