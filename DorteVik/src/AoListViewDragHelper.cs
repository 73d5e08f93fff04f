using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Keeps, for a ListView, the image that stands for each type of data dragged from it. The
    /// drag image is cosmetic and is not drawn: drags show the system's own cursors, which is
    /// also all Mono offers.
    /// </summary>
    public class AoListViewDragHelper
    {
        private readonly ListView _lista;
        private readonly Dictionary<Type, Bitmap> _imagenes = new Dictionary<Type, Bitmap>();

        public AoListViewDragHelper(ListView lista)
        {
            _lista = lista;
        }

        public void NuevoTipo(Type tipo, Bitmap imagen)
        {
            _imagenes[tipo] = imagen;
        }
    }
}
