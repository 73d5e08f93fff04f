/*
 * Volume slider on AoBarraDeslizante. Its int properties cast the base class's internal value,
 * minimum, maximum and step to int, the shown text is the plain number, and the filled part is
 * painted in one solid colour.
 */
using System.Drawing;

namespace DorteVik
{
    /// <summary>
    /// Volume slider from ValorMinimo to ValorMaximo (0 to 100 unless set), in steps of
    /// Incremento for the arrow keys.
    /// </summary>
    public class AoVolumenControl : AoBarraDeslizante
    {
        private Color _colorFrenteBarra = Color.Black;

        public AoVolumenControl() : base(100)
        {
            Paso = 1;
        }

        public int Valor { get { return (int)ValorInterno; } set { ValorInterno = value; } }
        public int ValorMinimo { get { return (int)MinimoInterno; } set { MinimoInterno = value; } }
        public int ValorMaximo { get { return (int)MaximoInterno; } set { MaximoInterno = value; } }
        public int Incremento { get { return (int)Paso; } set { Paso = value; } }

        public Color ColorFrenteBarra { get { return _colorFrenteBarra; } set { _colorFrenteBarra = value; Invalidate(); } }

        protected override string TextoValor()
        {
            return Valor.ToString();
        }

        protected override void PintarRelleno(Graphics g, Rectangle relleno)
        {
            // A disabled control paints its fill in the system's dark control colour instead of
            // ColorFrenteBarra, so the chosen colour shows only while the control is enabled.
            using (var frente = new SolidBrush(Enabled ? _colorFrenteBarra : SystemColors.ControlDark))
                g.FillRectangle(frente, relleno);
        }
    }
}
