/*
 * Image orientations; the viewer fits every value other than Landscape the portrait way.
 */
namespace DorteVik
{
    public enum AoOrientacion
    {
        None,
        Landscape,
        Portrait
    }
}
