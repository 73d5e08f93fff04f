namespace Evbeto.AIP
{
    /// <summary>
    /// Answer to sending a message or an event: ID is its stream number (0..99), Devices the MACs
    /// it was sent to.
    /// </summary>
    public class DeliveryResult
    {
        public DeliveryResult(bool delivered, uint id, string[] devices)
        {
            Delivered = delivered;
            ID = id;
            Devices = devices;
        }

        public bool Delivered { get; }
        public uint ID { get; }
        public string[] Devices { get; }
    }
}
