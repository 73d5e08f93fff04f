/*
 * Composes sensor names in the form aip/domain/class/fragments, the shape
 * SensorNameFieldsExtractor parses. For example, CreateName("a1b2c3d4e5f6", "/relay", "board-2",
 * 5) yields "aip/a1b2c3d4e5f6/relay/board-2/5". At least one fragment is required, otherwise an
 * exception is thrown.
 */
using System;
using System.Text;
namespace Evbeto.AIP.IO.Sensors
{
    public static class SensorNameBuilder
    {
        public static string CreateName(string domain, string className, params object[] fragments)
        {
            if (fragments.Length == 0)
                throw new ArgumentNullException("There is not any fragments to be added to className");
            return string.Format("aip/{0}/{1}", domain, CreateResourceName(className, fragments));
        }

        private static string CreateResourceName(string className, params object[] fragments)
        {
            var builder = new StringBuilder();
            // Drops one leading slash so the result never holds a double slash; className must be
            // non-empty because index 0 is read.
            builder.Append(className[0] == '/' ? className.Substring(1) : className);
            foreach (var fragment in fragments)
            {
                builder.Append('/').Append(fragment);
            }

            return builder.ToString();
        }
    }
}
