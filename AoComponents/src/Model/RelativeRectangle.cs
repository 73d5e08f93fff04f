using System.Drawing;
using System.Runtime.Serialization;

namespace AoComponents.Model
{
    /// <summary>
    /// A rectangle given in fractions (0..1) of the area it is drawn on.
    /// </summary>
    [DataContract]
    public class RelativeRectangle
    {
        public static RelativeRectangle Emtpy => new RelativeRectangle();

        [DataMember]
        public float X { get; set; }

        [DataMember]
        public float Y { get; set; }

        [DataMember]
        public float Width { get; set; }

        [DataMember]
        public float Height { get; set; }

        public bool IsEmpty => Width <= 0 || Height <= 0;

        /// <summary>
        /// The rectangle in the coordinates of the given area.
        /// </summary>
        public RectangleF GetScreenRectangle(Rectangle area)
        {
            return new RectangleF(area.X + X * area.Width, area.Y + Y * area.Height, Width * area.Width, Height * area.Height);
        }
    }
}
