/*
 * Describes a power source kind with display strings, and treats two descriptions as equal when
 * their Kind matches.
 */
namespace Evbeto.AIP.Helpers
{
    public class PowerSourceInfo
    {
        public bool IsValid { get { return this.Kind != PowerSourceKind.Unknown; } }

        public PowerSourceKind Kind { get; set; }

        public bool IsPoe { get; set; }

        public string MaxPower { get; set; }

        public string SingleAudioChannelMaxPower { get; set; }

        public string DualAudioChannelMaxPower { get; set; }

        public string ClassName { get; set; }

        /// <summary>
        /// Poe30W from PowerSourceKindDescriber, for example, gives "PoE Class 4 9W | 9W + 9W".
        /// Non-PoE kinds leave out the class name and use the 24V prefix.
        /// </summary>
        public override string ToString() {
            if (IsPoe) {
                return $"PoE {ClassName} {SingleAudioChannelMaxPower} | {DualAudioChannelMaxPower}";
            }
            else {
                return $"24V {SingleAudioChannelMaxPower} | {DualAudioChannelMaxPower}";
            }
        }

        /// <summary>
        /// Equality looks only at Kind and also accepts a boxed PowerSourceKind, so a comparison
        /// with the bare enum value works. GetHashCode is derived from Kind to stay consistent with
        /// this.
        /// </summary>
        public override bool Equals(object obj) {
            var other = obj as PowerSourceInfo;
            if (other != null) return other.Kind == this.Kind;
            if (obj is PowerSourceKind) {
                var kind = (PowerSourceKind)obj;
                return kind == this.Kind;
            }
            return false;
        }

        public override int GetHashCode() {
            return ((int)Kind).GetHashCode();
        }
    }
}
