using System;
using System.Linq;
using Evbeto.AIP;

namespace AoComponents.Helpers.Generators
{
    /// <summary>
    /// Proposes a SIP extension for a device: its name's letters and digits followed by a random
    /// number.
    /// </summary>
    public class SipExtensionGenerator
    {
        private static readonly Random s_random = new Random();
        private readonly IDevice _device;

        public SipExtensionGenerator(IDevice device)
        {
            _device = device;
        }

        public string GenerateWithName()
        {
            var name = new string((_device.Name ?? "").Where(c => c < 128 && char.IsLetterOrDigit(c)).Take(16).ToArray());
            int number;
            lock (s_random)
                number = s_random.Next(100, 1000);
            return name.ToLowerInvariant() + number;
        }
    }
}
