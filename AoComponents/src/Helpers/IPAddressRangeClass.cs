/*
 * IPv4 address classes A to E as enum values.
 */
namespace AoComponents.Helpers
{
    public enum IPAddressRangeClass
    {
        A,
        B,
        C,
        D,
        E
    }
}
