/*
 * String equality that ignores leading and trailing whitespace. The hash comes from the trimmed
 * text, so equal strings hash alike, and null equals only null.
 */
using System;
using System.Collections.Generic;

namespace AoComponents.Model.IO {
    public class TrimmedStringComparer : IEqualityComparer<string> {

        public bool Equals(string x, string y) {
            if (ReferenceEquals(x, y)) {
                return true;
            }

            if (x == null || y == null) {
                return false;
            }

            return x.Trim().Equals(y.Trim());
        }

        public int GetHashCode(string obj) {
            return obj == null ? 0 : obj.Trim().GetHashCode();
        }
    }
}
