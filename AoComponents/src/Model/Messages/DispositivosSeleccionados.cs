using Evbeto.AIP;

namespace AoComponents.Model.Messages
{
    /// <summary>
    /// Esta clase encapsula los dispositivos devueltos por las vistas que pueden realizar una selección.
    /// </summary>
    public class DispositivosSeleccionados
    {
        /// <summary>
        /// Constructor principal.
        /// </summary>
        /// <param name="key">Particionador en el que se ha realizado la selección.</param>
        /// <param name="dispositivos">Dipositivos seleccionados en la vista.</param>
        public DispositivosSeleccionados(string key, IDevice[] dispositivos)
        {
            // The array is stored as given, not copied.
            ViewKey = key;
            Dispositivos = dispositivos;
        }

        public readonly string ViewKey;

        public IDevice[] Dispositivos;
    }
}
