/*
 * Owner-drawn list box whose entries each keep a string and the start and length of its
 * highlighted stretch. SetNuevaCadena adds entries until MaxItems is reached, and EndUpdate with a
 * flag ends a batch and can select the first entry. OnDrawItem splits each entry into three pieces
 * and draws them left to right, with only the middle piece in bold.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// List of strings where one stretch of each string is drawn in bold, such as the part that
    /// matched a search. At most MaxItems entries are kept (0 keeps all).
    /// </summary>
    internal class HighlightList : ListBox
    {
        private class Entrada
        {
            public string Texto;
            public int Inicio;
            public int Longitud;

            public override string ToString()
            {
                return Texto;
            }
        }

        public HighlightList()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public int MaxItems { get; set; }

        public void Clear()
        {
            Items.Clear();
        }

        public void SetNuevaCadena(string texto, int inicio, int longitud)
        {
            // Entries past the limit are dropped rather than replacing older ones: with MaxItems
            // 3, a fourth call adds nothing.
            if (MaxItems > 0 && Items.Count >= MaxItems)
                return;
            Items.Add(new Entrada { Texto = texto, Inicio = inicio, Longitud = longitud });
        }

        /// <summary>
        /// Ends the update; with seleccionarPrimera the first entry becomes the selected one.
        /// </summary>
        public void EndUpdate(bool seleccionarPrimera)
        {
            if (seleccionarPrimera && Items.Count > 0)
                SelectedIndex = 0;
            EndUpdate();
        }

        public string GetCadenaSeleccionada()
        {
            return (SelectedItem as Entrada)?.Texto;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count)
                return;

            var entrada = (Entrada)Items[e.Index];
            // Inicio and Longitud must lie within Texto, or Substring throws. For "casa azul" with
            // Inicio 0 and Longitud 4, the pieces are "", "casa" and " azul".
            string[] partes =
            {
                entrada.Texto.Substring(0, entrada.Inicio),
                entrada.Texto.Substring(entrada.Inicio, entrada.Longitud),
                entrada.Texto.Substring(entrada.Inicio + entrada.Longitud)
            };
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;

            using (var negrita = new Font(e.Font, FontStyle.Bold))
            {
                var zona = e.Bounds;
                for (int i = 0; i < partes.Length; i++)
                {
                    var fuente = i == 1 ? negrita : e.Font;
                    TextRenderer.DrawText(e.Graphics, partes[i], fuente, zona, e.ForeColor, flags);
                    // The measured width of each piece moves the drawing area right and narrows
                    // it, so the next piece starts where this one ended. Drawing and measuring use
                    // the same flags so that the two agree.
                    int ancho = TextRenderer.MeasureText(e.Graphics, partes[i], fuente, zona.Size, flags).Width;
                    zona = new Rectangle(zona.X + ancho, zona.Y, zona.Width - ancho, zona.Height);
                }
            }
            e.DrawFocusRectangle();
        }
    }
}
