namespace Evbeto.AIP
{
    /// <summary>
    /// A sound output of this PC that a stream can capture; Stream is null while it is free.
    /// </summary>
    public class SoundOutputDevice
    {
        public SoundOutputDevice(string name, bool isDefault)
        {
            Name = name;
            Default = isDefault;
        }

        public string Name { get; }
        public bool Default { get; }
        public IAudioStream Stream { get; set; }
    }
}
