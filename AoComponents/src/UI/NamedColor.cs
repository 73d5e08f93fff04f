/*
 * Pairs a Color with a display name. When no name is given, it takes the name of the first
 * KnownColor with the same ARGB value, or "Unknown" if none matches. Equality and hashing go to
 * the wrapped Color.
 */
using System;
using System.Drawing;
using System.Linq;

namespace AoComponents.UI
{
    public class NamedColor
    {
        public Color Color { get; }
        public string Name { get; }
        public string OsKnownColor { get; }

        public NamedColor(int r, int g, int b, string name)
            : this(Color.FromArgb(r, g, b), name)
        {
        }
        public NamedColor(Color color, string name)
        {
            Color = color;
            OsKnownColor = FindOsColorName(color);
            if (String.IsNullOrEmpty(name))
                Name = !String.IsNullOrEmpty(OsKnownColor) ? OsKnownColor : "Unknown";
            else
                Name = name;
        }

        /// <summary>
        /// Uses no state of this instance; it only checks whether the text parses as a known color
        /// name.
        /// </summary>
        public bool IsKnownColorName(string name)
        {
            return Color.FromName(name).IsNamedColor;
        }

        /// <summary>
        /// Scans every KnownColor in enum order, system colors included, whose ARGB values follow
        /// the current OS theme; the result is null when no color matches.
        /// </summary>
        private static String FindOsColorName(Color color)
        {
            return
                Enum.GetValues(typeof(KnownColor))
                    .Cast<KnownColor>()
                    .Select(Color.FromKnownColor)
                    .Where(kc => kc.ToArgb() == color.ToArgb())
                    .Select(kc => kc.Name)
                    .FirstOrDefault();
        }
        public int ToArgb()
        {
            return Color.ToArgb();
        }
        public bool IsEmpty { get { return Color.IsEmpty; } }
        public static NamedColor Empty { get { return new NamedColor(Color.Empty, "Black"); } }
        public override int GetHashCode()
        {
            return Color.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Compares the wrapped Color with obj itself. It is true when obj is an equal Color,
            // or another NamedColor wrapping an equal Color.
            if (obj is NamedColor other)
                return Color.Equals(other.Color);
            return Color.Equals(obj);
        }
        public override string ToString()
        {
            return $"{Name} = {Color}";
        }
    }
}
