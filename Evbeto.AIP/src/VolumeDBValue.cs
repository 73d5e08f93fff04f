namespace Evbeto.AIP
{
    /// <summary>
    /// One point of the SPL volume curve: the volume for a sound level in dB. Interpoled marks a
    /// point filled in between the ones given.
    /// </summary>
    public struct VolumeDBValue
    {
        public VolumeDBValue(ushort dbs, ushort volume, bool interpoled = false)
        {
            DBs = dbs;
            Volume = volume;
            Interpoled = interpoled;
        }

        public ushort DBs { get; }
        public ushort Volume { get; }
        public bool Interpoled { get; }
    }
}
