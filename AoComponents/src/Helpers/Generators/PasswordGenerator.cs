/*
 * Builds passwords by mapping bytes from the system's cryptographic random generator onto a fixed
 * alphabet of letters and digits.
 */
using System.Security.Cryptography;

namespace AoComponents.Helpers.Generators
{
    public static class PasswordGenerator
    {
        private const string Chars = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// A random password of the given length, of letters and digits.
        /// </summary>
        public static string Generate(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            var chars = new char[length];
            for (var i = 0; i < length; i++)
                chars[i] = Chars[bytes[i] % Chars.Length];
            return new string(chars);
        }
    }
}
