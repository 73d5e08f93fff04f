/*
 * IP address checks: whether a host address is usable, judged by its last byte; the classful range
 * of an IPv4 address, judged by its first byte; private range membership; and the IPv4 multicast
 * range. Byte bounds are compared position by position, with each byte checked on its own against
 * the same position in the bounds.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace AoComponents.Helpers
{
    public static class IPAddressExtensions
    {
        /// <summary>
        /// First and last addresses of the private blocks, used as inclusive bounds by
        /// IsWithinPrivateRange.
        /// </summary>
        private static byte[]
            FirstPrivateClassA = new byte[] { 10, 0, 0, 0 },
            FirstPrivateClassB = new byte[] { 172, 16, 0, 0 },
            FirstPrivateClassC = new byte[] { 192, 168, 0, 0 };

        private static byte[]
            LastPrivateClassA = new byte[] { 10, 255, 255, 255 },
            LastPrivateClassB = new byte[] { 172, 31, 255, 255 },
            LastPrivateClassC = new byte[] { 192, 168, 255, 255 };
            
        public static bool IsUsable(this IPAddress self)
        {
            // Addresses of other families count as usable without any check.
            if (!self.IsInterNetwork())
                return true;

            byte lastSegment = self.GetAddressBytes().Last();

            //Los .0 y .255 no son usables
            return lastSegment != 0 && lastSegment != 255;
        }

        /// <summary>No confundir con IsLinkLocal en Mono, ese método no funciona</summary>
        public static bool IsInterNetwork(this IPAddress self)
        {
            return self.AddressFamily == AddressFamily.InterNetwork || self.AddressFamily == AddressFamily.InterNetworkV6;
        }

        public static IPAddressRangeClass GetRangeIPv4Class(this IPAddress self)
        {
            if (self.AddressFamily == AddressFamily.InterNetworkV6)
                throw new ArgumentException("Cannot check IP range of IPv6");

            // Masking keeps the top four bits: 172 (0xAC) becomes 160 (0xA0), which lies in 128 to
            // 176 and gives class B.
            byte firstByte = (byte)(self.GetAddressBytes().First() & 0b11110000); //Utilizamos solo el nibble alto

            // Bounds in masked values: A is 0 to 112, B is 128 to 176, C is 192 to 208, D is only
            // 224, and anything else is E.
            if (InRange(0, firstByte, 7 << 4))
                return IPAddressRangeClass.A;
            else if (InRange(8 << 4, firstByte, 11 << 4))
                return IPAddressRangeClass.B;
            else if (InRange(12 << 4, firstByte, 13 << 4))
                return IPAddressRangeClass.C;
            else if (InRange(14 << 4, firstByte, 14 << 4))
                return IPAddressRangeClass.D;
            else
                return IPAddressRangeClass.E;

        }

        private static bool InRange(byte min, byte current, byte max)
        {
            return current <= max && current >= min;
        }

        private static bool BytesGreatOrEqual(byte[] bytes1, byte[] bytes2)
        {
            // Checks only the first four bytes, each position separately rather than as one
            // number.
            for (int i = 0; i < 4; i++)
                if (bytes1[i] < bytes2[i])
                    return false;

            return true;
        }

        private static bool BytesLessOrEqual(byte[] bytes1, byte[] bytes2)
        {
            for (int i = 0; i < 4; i++)
                if (bytes1[i] > bytes2[i])
                    return false;

            return true;
        }

        private static bool BytesInRange(byte[] min, byte[] current, byte[] max)
        {
            return BytesGreatOrEqual(current, min) && BytesLessOrEqual(current, max);
        }

        public static bool IsWithinPrivateRange(this IPAddress self)
        {
            byte[] byteAddress = self.GetAddressBytes();

            // IPv6 addresses throw here through GetRangeIPv4Class. Class D and E addresses never
            // count as private.
            switch (self.GetRangeIPv4Class())
            {
                case IPAddressRangeClass.A:
                    return BytesInRange(FirstPrivateClassA, byteAddress, LastPrivateClassA);
                case IPAddressRangeClass.B:
                    return BytesInRange(FirstPrivateClassB, byteAddress, LastPrivateClassB);
                case IPAddressRangeClass.C:
                    return BytesInRange(FirstPrivateClassC, byteAddress, LastPrivateClassC);
                default:
                    return false;
            }
        }

        public static bool IsIPv4Multicast(this IPAddress self)
        {           
            byte[] min = new byte[] { 224, 0, 0, 1 }, max = new byte[] { 239, 255, 255, 255 };
            // With bounds checked per byte, the first byte must be 224 to 239 and the last byte at
            // least 1.
            return BytesInRange(min, self.GetAddressBytes(), max);
        }
    }
}
