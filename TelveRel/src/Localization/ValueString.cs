/*
 * Pairs a value with its display text, for the bindable sources and builders.
 */
namespace TelveRel.Localization
{
    public class ValueString<T>
    {
        public string Text { get; set; }
        public T Value { get; set; }
    }
}
