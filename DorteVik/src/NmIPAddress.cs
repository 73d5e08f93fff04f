/*
 * Names the four octet positions, and a notification struct pairing an Nmhdr header with a field
 * index and value.
 */
using System.Windows.Forms;

namespace DorteVik
{
    public enum IPField
    {
        OctetOne = 0,
        OctetTwo = 1,
        OctetThree = 2,
        OctetFour = 3
    }
    public struct NmIPAddress
    {
        public Nmhdr Hdr;
        public int Field;
        public int Value;
    }
}
