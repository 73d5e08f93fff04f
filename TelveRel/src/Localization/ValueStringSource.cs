/*
 * Base for sources that hand out value-text pairs as an array on request.
 */
namespace TelveRel.Localization
{
    public abstract class ValueStringSource<T>
    {
        public abstract ValueString<T>[] Get();
    }
}
