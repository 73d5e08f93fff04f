using System;
using System.Drawing;

namespace DorteVik
{
    /// <summary>
    /// Position slider of a track, from zero to Maximo. The filled part is drawn with the
    /// outer colour at its edge and the inner colour within.
    /// </summary>
    public class AoTimeSeeker : AoBarraDeslizante
    {
        private Color _colorFrenteBarraExterion = Color.Black;
        private Color _colorFrenteBarraInterior = Color.Gray;

        public AoTimeSeeker() : base(0)
        {
        }

        public TimeSpan Valor
        {
            get { return TimeSpan.FromTicks(ValorInterno); }
            set { ValorInterno = value.Ticks; }
        }

        public TimeSpan Maximo
        {
            get { return TimeSpan.FromTicks(MaximoInterno); }
            set { MaximoInterno = value.Ticks; }
        }

        public Color ColorFrenteBarraExterion { get { return _colorFrenteBarraExterion; } set { _colorFrenteBarraExterion = value; Invalidate(); } }
        public Color ColorFrenteBarraInterior { get { return _colorFrenteBarraInterior; } set { _colorFrenteBarraInterior = value; Invalidate(); } }

        /// <summary>
        /// Sets the maximum first, so the value is clamped to the new maximum rather than the old.
        /// </summary>
        public void ValorConMaximo(TimeSpan valor, TimeSpan maximo)
        {
            Maximo = maximo;
            Valor = valor;
        }

        protected override string TextoValor()
        {
            return Valor.ToString(@"hh\:mm\:ss");
        }

        protected override void PintarRelleno(Graphics g, Rectangle relleno)
        {
            using (var exterior = new SolidBrush(_colorFrenteBarraExterion))
                g.FillRectangle(exterior, relleno);
            var interior = Rectangle.Inflate(relleno, -2, -2);
            if (interior.Width > 0 && interior.Height > 0)
                using (var brocha = new SolidBrush(_colorFrenteBarraInterior))
                    g.FillRectangle(brocha, interior);
        }
    }
}
