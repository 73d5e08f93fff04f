/*
 * Anything that draws itself onto a given GDI+ Graphics surface.
 */
using System.Drawing;

namespace DorteVik
{
    public interface IPintable
    {
        void Pintar(Graphics g);
    }
}
