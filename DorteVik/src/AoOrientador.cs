using System.Drawing;

namespace DorteVik
{
    /// <summary>
    /// The orientation of a size and the ratio of its short side to its long side: 800x600 is
    /// Landscape with Ratio 0.75, 600x800 Portrait with Ratio 0.75. A square, or an empty size, is
    /// None with Ratio 1.
    /// </summary>
    public class AoOrientador
    {
        public AoOrientador(Size size)
        {
            if (size.Width > size.Height)
            {
                Orientacion = AoOrientacion.Landscape;
                Ratio = (float)size.Height / size.Width;
            }
            else if (size.Height > size.Width)
            {
                Orientacion = AoOrientacion.Portrait;
                Ratio = (float)size.Width / size.Height;
            }
            else
            {
                Orientacion = AoOrientacion.None;
                Ratio = 1f;
            }
        }

        public AoOrientacion Orientacion { get; }

        public float Ratio { get; }
    }
}
