/*
 * Holds the model name strings, one constant per device model. As const fields, their values are
 * copied into any assembly compiled against them.
 */
namespace Evbeto.AIP.Helpers
{
    public static class ModelNames
    {
        public const string Aip3010 = "AIP-3010";
        public const string AipPlayer = "AIP-PLAYER";
        public const string SonoraAip = "SONORA-5AIP";
        /// <summary>
        /// Differs from SonoraAip only by a trailing X, so a prefix comparison against SonoraAip
        /// would also match this model.
        /// </summary>
        public const string SonoraAipEx = "SONORA-5AIPX";
        public const string AipAmp = "AIP-AMP";
        public const string AipBox = "AIP-BOX";
        public const string AipCeiling = "GA-AIP";
        public const string UnknowDefault = "";
        public const string Aip4010 = "AIP-4010";
        public const string AipStreamer = "AIP-STREAMER";
        public const string Aip1020 = "AIP-1020";
        public const string AipSpl = "AIP-SPL";
        public const string AipGate = "AIP-GATE";
        public const string AipIo = "AIP-IO";
    }
}
