/*
 * A three-byte colour value for device buttons, compared channel by channel. The operators, Equals
 * and GetHashCode agree, so equal colours hash alike and the type works as a dictionary key.
 */
namespace Evbeto.AIP
{
    /// <summary>
    /// RGB colour of a device's ON/OFF button. Empty is black, the button's unlit state.
    /// </summary>
    public struct ButtonColor
    {
        public static readonly ButtonColor Empty = new ButtonColor();

        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static ButtonColor FromRGB(byte r, byte g, byte b)
        {
            return new ButtonColor { R = r, G = g, B = b };
        }

        public static bool operator ==(ButtonColor a, ButtonColor b)
        {
            return a.R == b.R && a.G == b.G && a.B == b.B;
        }

        public static bool operator !=(ButtonColor a, ButtonColor b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is ButtonColor && this == (ButtonColor)obj;
        }

        public override int GetHashCode()
        {
            // Packs the channels into 24 bits, so distinct colours never collide: R=1, G=2, B=3
            // gives 0x010203, which is 66051.
            return (R << 16) | (G << 8) | B;
        }
    }
}
