/*
 * Static read-only colours built from opaque RGB values and read directly by the controls, for
 * example DayOfWeekPicker paints the Sunday box in RojoClaro.
 */
using System.Drawing;

namespace DorteVik
{
    public abstract class DalvaRel
    {
        #region Colores

        /// <summary>
        /// Rojo clarito del estilo corporativo
        /// </summary>
        public static readonly Color RojoClaro = Color.FromArgb(240, 31, 36);
        /// <summary>
        /// Rojo oscurito del estilo corporativo
        /// </summary>
        public static readonly Color RojoOscuro = Color.FromArgb(160, 20, 50);

        public static readonly Color FondoGrisOscuro = Color.FromArgb(212, 212, 212);
        public static readonly Color FondoGrisClaro = Color.FromArgb(240, 241, 243);

        public static readonly Color FrenteGrisOscuro = Color.FromArgb(100, 100, 100);
        /// <summary>
        /// FilterBox uses this foreground for its placeholder text while the filter string is empty
        /// and the text box lacks focus.
        /// </summary>
        public static readonly Color FrenteGrisClaro = Color.FromArgb(147, 146, 146);

        #endregion
    }
}
