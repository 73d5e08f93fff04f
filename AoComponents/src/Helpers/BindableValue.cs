/*
 * Pairs a display text with a value of any type; the parameterless constructor lets both be filled
 * through setters.
 */
namespace AoComponents.Helpers
{
    public class BindableValue<T>
    {
        public BindableValue()
        {

        }

        public BindableValue(string text, T value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public T Value { get; set; }
    }
}
