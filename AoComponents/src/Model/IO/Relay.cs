/*
 * Observable relay model in which only Alias raises change notification, through SetValue; the
 * other properties are plain auto-properties. Identity is the Name: Equals and GetHashCode use
 * only Name, so relays with the same name but different state compare equal.
 */
using System;
using TelveRel;
using Evbeto.AIP.IO;

namespace AoComponents.Model.IO {
    public class Relay : ObservableObject, IRelay {

        public string Alias {
            get { return _alias; }
            set {
                SetValue(ref _alias, value, nameof(Alias));
            }
        }

        public bool CanBeUsedInVoip {
            get;
            set;
        }

        public bool IsActive {
            get;
            set;
        }

        public bool IsUsedInVoip {
            get;
            set;
        }

        public string Name {
            get;
            set;
        }

        public RelayRestState RestState {
            get;
            set;
        }

        string _alias;


        public override bool Equals(object obj) {
            var other = obj as Relay;
            // Name comparison is case-sensitive, and a null Name on this instance throws.
            return other != null && Name.Equals(other.Name);
        }

        public override int GetHashCode() {
            return Name.GetHashCode();
        }
    }
}
