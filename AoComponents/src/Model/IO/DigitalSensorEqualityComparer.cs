/*
 * Compares digital sensors by Name first and then by one field chosen by mode: activation, or
 * alias ignoring surrounding whitespace. Each static property returns a new comparer fixed to its
 * mode. Hashing uses Name alone, which every equal pair shares.
 */
using System;
using System.Collections.Generic;

namespace AoComponents.Model.IO {

    public class DigitalSensorEqualityComparer : IEqualityComparer<DigitalSensor> {

        enum ComparerMode {
            Activation,
            Alias
        }

        readonly ComparerMode _mode;

        public static IEqualityComparer<DigitalSensor> ForActivation {
            get {
                return new DigitalSensorEqualityComparer(ComparerMode.Activation);
            }
        }

        public static IEqualityComparer<DigitalSensor> ForAlias {
            get {
                return new DigitalSensorEqualityComparer(ComparerMode.Alias);
            }
        }

        DigitalSensorEqualityComparer(ComparerMode mode) {
            _mode = mode;
        }

        public bool Equals(DigitalSensor x, DigitalSensor y) {
            if (ReferenceEquals(x, y)) {
                return true;
            }
            if (x == null || y == null) {
                return false;
            }

            // Name must match in both modes and is compared case-sensitively; a null Name on x
            // throws here.
            if (!x.Name.Equals(y.Name)) {
                return false;
            }

            switch (_mode) {
                case ComparerMode.Activation:
                return x.Activation.Equals(y.Activation);
                case ComparerMode.Alias:
                // Trimming both sides makes "a" and " a " equal; two null aliases are equal, but
                // one null is not.
                return new TrimmedStringComparer().Equals(x.Alias, y.Alias);
            }

            return false;
        }

        /// <summary>
        /// The hash is taken from Name, which every pair of sensors reported equal shares,
        /// so this comparer behaves consistently in hash-based collections.
        /// </summary>
        public int GetHashCode(DigitalSensor obj) {
            return obj.Name == null ? 0 : obj.Name.GetHashCode();
        }
    }
}
