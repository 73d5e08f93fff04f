/*
 * Closed is 0, so it is the default value of an unset field.
 */
namespace Evbeto.AIP.IO
{
    public enum RelayRestState 
    {
        Closed,
        Open
    }
}
