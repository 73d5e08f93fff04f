namespace Evbeto.AIP.Sip
{
    /// <summary>
    /// A conference room of a SIP server and the users (extensions) in it.
    /// </summary>
    public class ConferenceBridge
    {
        public string Name { get; set; }
        public string[] Extensions { get; set; } = new string[0];
    }
}
