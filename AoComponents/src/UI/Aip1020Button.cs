namespace AoComponents.UI
{
    /// <summary>
    /// The keys of the AIP-1020 front panel: nine zones, four operations and talk.
    /// </summary>
    public enum Aip1020Button
    {
        None,
        Zone1,
        Zone2,
        Zone3,
        Zone4,
        Zone5,
        Zone6,
        Zone7,
        Zone8,
        Zone9,
        Operation1,
        Operation2,
        Operation3,
        Operation4,
        Talk
    }
}
