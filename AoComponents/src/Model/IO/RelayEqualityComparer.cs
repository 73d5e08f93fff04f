/*
 * Compares relays by Name and then by rest state or by whitespace-trimmed alias, depending on
 * mode. Each static property returns a fresh comparer in its mode.
 */
using System.Collections.Generic;

namespace AoComponents.Model.IO {

    public class RelayEqualityComparer : IEqualityComparer<Relay> {

        enum ComparerMode {
            RestState,
            Alias
        }

        readonly ComparerMode _mode;

        public static IEqualityComparer<Relay> ForRestState {
            get {
                return new RelayEqualityComparer(ComparerMode.RestState);
            }
        }

        public static IEqualityComparer<Relay> ForAlias {
            get {
                return new RelayEqualityComparer(ComparerMode.Alias);
            }
        }

        RelayEqualityComparer(ComparerMode mode) {
            _mode = mode;
        }

        public bool Equals(Relay x, Relay y) {
            if (ReferenceEquals(x, y)) {
                return true;
            }

            if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) {
                return false;
            }

            if (!x.Name.Equals(y.Name)) {
                return false;
            }

            switch (_mode) {
                case ComparerMode.RestState:
                    // In this mode alias differences are ignored, and only the rest state decides
                    // once the names match.
                    return x.RestState.Equals(y.RestState);
                case ComparerMode.Alias:
                    return new TrimmedStringComparer().Equals(x.Alias, y.Alias);
            }

            return false;
        }

        public int GetHashCode(Relay obj) {
            // Delegates to Relay.GetHashCode, which hashes Name, so relays this comparer calls
            // equal share a hash.
            return obj.GetHashCode();
        }
    }
}
