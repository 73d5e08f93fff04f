using System;
using System.Linq;

namespace Evbeto.AIP.Configurators
{
    /// <summary>
    /// Struct that simplifies the keylock enumeration
    /// </summary>
    public struct Keylock
    {
        #region Values

        /// <summary>
        /// The fields are set only by FromString and FromDigits, which keep each one within 0..9.
        /// default(Keylock) holds four zeros.
        /// </summary>
        private byte _a;
        private byte _b;
        private byte _c;
        private byte _d;

        /// <summary>
        /// Digit bytes within the range 0..9
        /// </summary>
        public byte[] Digits
        {
            get
            {
                // A new array is built on every call, so changing the returned array leaves this
                // keylock unchanged.
                return new[]
                {
                    _a,
                    _b,
                    _c,
                    _d
                };
            }
        }

        #endregion

        #region From methods

        /// <summary>
        /// Parse a string into a Keylock
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <returns>Converted value</returns>
        public static Keylock FromString(string value)
        {
            // A null value throws NullReferenceException here. char.IsDigit also accepts non-ASCII
            // decimal digits, and GetNumericValue maps those to 0..9 as well, so the bytes stay in
            // range.
            if (value.Length != 4 || value.ToCharArray().Any(c => !char.IsDigit(c)))
            {
                throw new ArgumentException("String must be 4 digits");
            }

            var digits = value.ToCharArray()
                .Select(c => (byte)char.GetNumericValue(c))
                .ToArray();

            return new Keylock
            {
                _a = digits[0],
                _b = digits[1],
                _c = digits[2],
                _d = digits[3]
            };
        }

        /// <summary>
        /// Initialize a Keylock from its constituent digits
        /// </summary>
        /// <param name="a">Digit a</param>
        /// <param name="b">Digit b</param>
        /// <param name="c">Digit c</param>
        /// <param name="d">Digit d</param>
        /// <returns>Convert value</returns>
        public static Keylock FromDigits(byte a, byte b, byte c, byte d)
        {
            // A byte cannot be negative, so only the upper bound needs checking.
            if (a > 9 || b > 9 || c > 9 || d > 9)
            {
                throw new ArgumentException("Values must be between 0 and 9");
            }

            return new Keylock
            {
                _a = a,
                _b = b,
                _c = c,
                _d = d
            };
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Check if two keylocks are equal
        /// </summary>
        /// <param name="k1">Keylock 1</param>
        /// <param name="k2">Keylock 2</param>
        /// <returns>True if they match</returns>
        public static bool operator ==(Keylock k1, Keylock k2)
        {
            return k1.GetHashCode() == k2.GetHashCode();
        }

        /// <summary>
        /// Check if two keylocks are not equal
        /// </summary>
        /// <param name="k1">Keylock 1</param>
        /// <param name="k2">Keylock 2</param>
        /// <returns>True if they don't match</returns>
        public static bool operator !=(Keylock k1, Keylock k2)
        {
            // Defined through == so the two operators always give opposite results.
            return !(k1 == k2);
        }

        /// <summary>
        /// To string method
        /// </summary>
        /// <returns>Keylock as a string</returns>
        public override string ToString()
        {
            // Every digit is 0..9 and prints as one character, so the text is always four
            // characters. For example, 0,4,2,7 gives "0427".
            return string.Format("{0}{1}{2}{3}", _a, _b, _c, _d);
        }

        /// <summary>
        /// Check if two objects are equal
        /// </summary>
        /// <param name="obj">Object to compare to</param>
        /// <returns>True if they are</returns>
        public override bool Equals(object obj)
        {
            // Null or any non-Keylock object gives false.
            if (obj is Keylock)
            {
                var keylock = (Keylock) obj;

                return _a == keylock._a &&
                       _b == keylock._b && 
                       _c == keylock._c && 
                       _d == keylock._d;
            }

            return false;
        }

        /// <summary>
        /// Calculate hash code based on content
        /// </summary>
        /// <returns>Hash code as an integer</returns>
        public override int GetHashCode()
        {
            var hashCode = 384407270;

            // The multiplications wrap around here instead of throwing when the build checks for
            // overflow.
            unchecked
            {
                hashCode = hashCode*-1521134295 + _a.GetHashCode();
                hashCode = hashCode*-1521134295 + _b.GetHashCode();
                hashCode = hashCode*-1521134295 + _c.GetHashCode();
                hashCode = hashCode*-1521134295 + _d.GetHashCode();
            }

            return hashCode;
        }

        #endregion
    }
}
