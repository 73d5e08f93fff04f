/*
 * Parses sensor names against one anchored pattern and pulls out the domain, class, optional board
 * index, unit index and local path. Each getter matches again and throws ArgumentException through
 * EnsurePatternMatches when the name does not fit, while IsValid only reports whether it fits.
 */
using System;
using System.Text.RegularExpressions;

namespace Evbeto.AIP.IO.Sensors
{
    public static class SensorNameFieldsExtractor
    {
        /// <summary>
        /// Domain is exactly 12 hex characters. The class may hold slashes and digits but not '-',
        /// so a /board-N segment can only land in the board group, and the last numeric segment is
        /// always the unit. Example: aip/a1b2c3d4e5f6/relay/1/5 gives class relay/1, no board and
        /// unit 5.
        /// </summary>
        private static readonly Regex SensorNamePattern = new Regex(@"^aip/(?<domain>[a-fA-F0-9]{12})/(?<localpath>(?<cls>[\w\d\/]+)(?<board>/board-\d+){0,1}/(?<unit>\d+))$");

        public static string GetClassName(string sensorName)
        {
            var match = SensorNamePattern.Match(sensorName);
            EnsurePatternMatches(match);
            return match.Groups["cls"].Value;
        }

        public static string GetDomain(string sensorName)
        {
            var match = SensorNamePattern.Match(sensorName);
            EnsurePatternMatches(match);
            return match.Groups["domain"].Value;
        }

        public static bool IsValid(string sensorName)
        {
            return SensorNamePattern.Match(sensorName).Success;
        }

        public static int GetSensorIndex(string sensorName)
        {
            var match = SensorNamePattern.Match(sensorName);
            EnsurePatternMatches(match);
            return Convert.ToInt32(match.Groups["unit"].Value);
        }

        private static void EnsurePatternMatches(System.Text.RegularExpressions.Match patternMatch)
        {
            if (!patternMatch.Success)
                throw new ArgumentException("Sensor name is not valid");
        }

        public static int GetBoardIndex(string sensorName)
        {
            var match = SensorNamePattern.Match(sensorName);
            EnsurePatternMatches(match);
            if (match.Groups["board"].Success)
            {
                // Strips the literal prefix, so "/board-2" converts to 2.
                return Convert.ToInt32(match.Groups["board"].Value.Replace("/board-", ""));
            }
            return -1;
        }

        public static string GetLocalPath(string fullname)
        {
            var match = SensorNamePattern.Match(fullname);
            EnsurePatternMatches(match);
            return match.Groups["localpath"].Value;
        }
    }
}
