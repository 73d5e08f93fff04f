namespace AoComponents.Model.Devices
{
    /// <summary>
    /// A relay or the audio of a device, chosen or not for an event or a message.
    /// </summary>
    public class DeviceAction
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public bool Selected { get; set; }
    }
}
