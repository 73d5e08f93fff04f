/*
 * Serves localization requests by returning keys unchanged as text. GetString ignores format
 * arguments, and enum texts are the member names from Enum.GetName.
 */
using System;
using System.Linq;

namespace TelveRel.Localization
{
    public class DumbStringResource : IStringResources
    {
        public ValueStringSource<T> GetBindableFromEnum<T>() where T : struct, IConvertible
        {
            // The Select is deferred, so names are produced again each time the source's Get
            // copies it to an array.
            return new ValueStringSourceImp<T>( Enum.GetValues(typeof(T)).Cast<T>().Select(
                value => new ValueString<T>()
                {
                    Value = value,
                    Text = GetStringEnum(value)
                }));
        }

        public string GetString(string name)
        {

            return name;
        }

        public string GetString(string name, params object[] args)
        {

            return name;
        }

        public string GetStringEnum<T>(T value) where T : struct, IConvertible
        {
            return Enum.GetName(typeof(T), value);
        }
    }
}
