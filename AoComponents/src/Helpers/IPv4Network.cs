/*
 * Represents an IPv4 network as its address bytes plus a prefix length, built from a given prefix,
 * an "address/prefix" string or a dotted netmask. A netmask is turned into a prefix by counting
 * the leading set bits of each octet, and NetmaskBytes rebuilds the mask from that prefix when
 * subnets are compared. The TryParse methods return false with a null result where the matching
 * Parse methods throw FormatException. GetAllLocalNetworks resolves the host's addresses through
 * DNS and pairs each one with the mask its adapter reports. Equality, hashing and ordering all use
 * the address bytes together with the prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace AoComponents.Helpers
{
    public class IPv4Network : IComparable<IPv4Network>
    {
        private byte[] _address;
        private byte _cidr;

        /// <summary>
        /// The prefix is stored without a range check against 32.
        /// </summary>
        public IPv4Network(IPAddress ip, byte cidr)
        {
            _address = ip.GetAddressBytes();
            _cidr = cidr;
        }

        public IPv4Network(IPAddress ip, IPAddress subnet)
        {
            _address = ip.GetAddressBytes();
            _cidr = CalculateCdirFromIPAddress(subnet);
        }

        public byte[] AddressBytes
        {
            // A copy is returned so callers cannot change this network's address.
            get { return (byte[])_address.Clone(); }
        }

        public byte Cidr
        {
            get { return _cidr; }
        }

        public IPAddress IPAddress
        {
            get => new IPAddress(_address);
        }

        /// <summary>
        /// Built fresh on each read, octet by octet, from the prefix, giving up to 8 bits per
        /// octet.
        /// </summary>
        public byte[] NetmaskBytes
        {
            get
            {
                byte remainder = _cidr;
                var result = new byte[4];
                for (int i = 0; i < result.Length; i++)
                {     
                    if(remainder == 0)
                        result[i] = 0;
                    else if (remainder >= 8)       
                        result[i] = 255;
                    else
                        result[i] = (byte)(0xff << (8 - remainder));

                    // Clamps at zero so the octets after the prefix come out 0; prefix 20 yields
                    // 255, 255, 240, 0.
                    remainder = (byte)Math.Max(0, remainder - 8);
                }
                return result;
            }
        }

        public static bool TryParse(string ipString, byte cird, out IPv4Network result)
        {
            IPAddress ip;
            // Fails for text that is not an address and for IPv6 text; IPv4 text passes with any
            // prefix.
            if (!IPAddress.TryParse(ipString, out ip) || ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                result = null;
                return false;
            }
            result = new IPv4Network(ip, cird);
            return true;
        }

        public static bool TryParse(string networkString, out IPv4Network result)
        {
            string[] parts = networkString.Split('/');
            if (parts.Length != 2)
            {
                result = null;
                return false;
            }
            byte cidr;
            // Any prefix from 0 to 255 parses here; "300" or "x" fails because it does not fit a
            // byte.
            if (!byte.TryParse(parts[1], out cidr))
            {
                result = null;
                return false;
            }

            return TryParse(parts[0], cidr, out result);
        }

        public static bool TryParse(string ipString, string netmaskString, out IPv4Network result)
        {
            IPAddress netmask;
            if (!IPAddress.TryParse(netmaskString, out netmask))
            {
                result = null;
                return false;
            }
            // The netmask is checked only for being an address, and its set bits are counted
            // whatever their positions.
            byte cidr = CalculateCdirFromIPAddress(netmask);
            return TryParse(ipString, cidr, out result);
        }

        /// <summary>
        /// IPAddress.Parse throws FormatException for invalid text, the same exception type as
        /// ThrowFormatIf.
        /// </summary>
        public static IPv4Network Parse(string ipString, byte cidr)
        {
            IPAddress ip = IPAddress.Parse(ipString);
            // Only the parse methods reject IPv6. The constructors accept any address.
            ThrowFormatIf(ip.AddressFamily == AddressFamily.InterNetworkV6, "Network string is IPv6 and is not supported");
            return new IPv4Network(ip, cidr);
        }
        
        public static IPv4Network Parse(string networkString)
        {
            // Follows the same slash and byte rules as the TryParse overload, but throws
            // FormatException where that one returns false.
            string[] splitNetworkString = networkString.Split('/');
            ThrowFormatIf(splitNetworkString.Length != 2, "Network string does not have a valid 'address/cidr' format");

            byte cidr;
            ThrowFormatIf(!byte.TryParse(splitNetworkString[1], out cidr), "CIDR value is not valid");

            return Parse(splitNetworkString[0], cidr);
        }

        public static IPv4Network Parse(string ipString, string netmaskString)
        {
            IPAddress netmask;
            ThrowFormatIf(!IPAddress.TryParse(netmaskString, out netmask), "Netmask string is invalid");
            byte cidr = CalculateCdirFromIPAddress(netmask);
            return Parse(ipString, cidr);
        }

        /// <summary>
        /// Counts shifts until the byte is empty: 255 gives 8, 240 (11110000) gives 4, 0 gives 0.
        /// </summary>
        private static int CountBits(byte value)
        {
            int numberOfBits = 0;
            while (value > 0)
            {
                value <<= 1;
                numberOfBits++;
            }
            return numberOfBits;
        }

        private static byte CalculateCdirFromIPAddress(IPAddress ip)
        {
            byte[] addressBytes = ip.GetAddressBytes();
            byte[] bitsForOctet = addressBytes.Select(CountBits).Select(number => (byte)number).ToArray();
            return (byte)bitsForOctet.Sum(number => (int)number);
        }

        public static void ThrowFormatIf(bool predicate, string message)
        {
            if (predicate)
                throw new FormatException(message);
        }

        public int CompareTo(IPv4Network other)
        {
            // Orders by address octets first, then by prefix length.
            int diff = CompareBytes(_address, other._address);
            if(diff != 0)
                return diff;
            else
                return _cidr.CompareTo(other._cidr);
        }

        private static int CompareBytes(byte[] bytes_a, byte[] bytes_b)
        {
            // Arrays of different lengths order by length alone.
            if (bytes_a.Length != bytes_b.Length)
                return bytes_a.Length - bytes_b.Length;

            for (int i = 0; i < bytes_a.Length; i++)
            {
                int octetDiff = bytes_a[i].CompareTo(bytes_b[i]);
                if (octetDiff != 0)
                    return octetDiff;
            }

            return 0;
        }

        public bool SameSubnet(IPv4Network other)
        {
            // Networks with different prefix lengths are never the same subnet.
            if (_cidr != other._cidr)
                return false;

            // Both addresses are masked with this network's mask; the cidr values are already
            // equal.
            byte[] maskedBytes = CalculateMasked(_address, NetmaskBytes);
            byte[] otherMaskedBytes = CalculateMasked(other._address, NetmaskBytes);

            return CompareBytes(maskedBytes, otherMaskedBytes) == 0;
        }

        private static byte[] CalculateMasked(byte[] address, byte[] mask)
        {
            // Zip stops at the shorter sequence, so the result has as many bytes as the shorter of
            // address and mask.
            return Enumerable.Zip(address, mask, (a, m) => (byte)(a & m)).ToArray();
        }

        public override string ToString()
        {
            return $"{IPAddress}/{_cidr}";
        }

        /// <summary>
        /// Runs as an iterator: the DNS lookup and adapter scan happen only when enumeration
        /// starts, and again on each new enumeration.
        /// </summary>
        public static IEnumerable<IPv4Network> GetAllLocalNetworks()
        {
            // The host list may include IPv6 addresses. GetSubnetMask throws for those, so they
            // are skipped.
            IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
            foreach(var address in hostEntry.AddressList)
            {
                IPv4Network localNetwork;
                try
                {
                    IPAddress mask = GetSubnetMask(address);
                    localNetwork = new IPv4Network(address, mask);                     
                }
                catch (ArgumentException)
                {
                    continue;
                }
                yield return localNetwork;
            }
        }

        /// <summary>
        /// Searches every adapter's IPv4 unicast addresses. Throws ArgumentException when none
        /// matches.
        /// </summary>
        public static IPAddress GetSubnetMask(IPAddress address)
        {
            // Returns the mask of the first IPv4 unicast entry equal to the address, scanning
            // adapters in the order the system lists them.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                foreach (UnicastIPAddressInformation unicastIPAddressInformation in adapter.GetIPProperties().UnicastAddresses)
                    if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork && address.Equals(unicastIPAddressInformation.Address))
                        return unicastIPAddressInformation.IPv4Mask;     

            throw new ArgumentException($"Can't find subnetmask for IP address '{address}'");
        }

        /// <summary>
        /// Any object that is not an IPv4Network, null included, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is IPv4Network)
            {
                IPv4Network other = (IPv4Network)obj;

                // Equality uses the same fields as the ToString-based hash, so equal networks hash
                // alike.
                return _cidr == other._cidr && CompareBytes(_address, other._address) == 0;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
