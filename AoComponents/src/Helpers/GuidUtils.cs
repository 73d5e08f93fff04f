/*
 * Converts a Guid to a short text form and back. Its 16 bytes are Base64 encoded, trailing padding
 * is dropped, and '+', '/' and '=' become '-', '_' and '.'. Decompress undoes these steps before
 * decoding.
 */
using System;
using System.Text;

namespace AoComponents.Helpers
{
    public static class GuidUtils
    {
        public static string Compress(Guid uidCanal)
        {
            var bytes = uidCanal.ToByteArray();
            var cutBase = Convert.ToBase64String(bytes);
            // 16 bytes give 24 Base64 characters ending in "==", so the compact form has 22
            // characters.
            var appsCompat = ReplaceUrlUnsafeChars(RemovePadding(cutBase));
            return appsCompat;
        }

        private static string RemovePadding(string encodedBytes)
        {
            return encodedBytes.TrimEnd('=');
        }

        public static Guid Decompress(string paddedCompactUuid)
        {
            string correctedPadding = FixPaddingIfNeeded(ReplaceUrlSafeChars(paddedCompactUuid));
            var bytes = Convert.FromBase64String(correctedPadding);
            return new Guid(bytes);
        }

        public static string FixPaddingIfNeeded(string compactUid)
        {
            // A 22-character input gets two '=' appended to reach 24; an input of 24 or more
            // characters is returned unchanged.
            int missingCharacters = 24 - compactUid.Length;

            if (missingCharacters == 0)
                return compactUid;            

            StringBuilder correctedPaddingBuilder = new StringBuilder(compactUid);
            for (int i = 0;i < missingCharacters; i++)
                correctedPaddingBuilder.Append('=');

            return correctedPaddingBuilder.ToString();
        }

        private static string ReplaceUrlSafeChars(string base64)
        {
            return base64.Replace('-', '+').Replace('_', '/').Replace('.', '=');
        }

        private static string ReplaceUrlUnsafeChars(string unsafeBase64)
        {
            return unsafeBase64.Replace('+', '-').Replace('/', '_').Replace('=', '.');
        }
    }
}
