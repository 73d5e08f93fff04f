/*
 * Event data for group changes, carrying the group and the name it had before the change.
 */
using System;
using AoComponents.Model;

namespace AoComponents.Services
{
    public class GrupoEventArgs : EventArgs
    {
        public readonly Grupo Grupo;
        /// <summary>
        /// For a rename this is the old name, while Grupo.Nombre holds the new one.
        /// </summary>
        public readonly string NombreOriginal;

        /// <summary>
        /// Uses the group's current name as its original name, for events where no rename occurred.
        /// </summary>
        public GrupoEventArgs(Grupo grupo) : this(grupo.Nombre, grupo)
        {
        }

        public GrupoEventArgs(string nombreOriginal, Grupo grupo)
        {
            Grupo = grupo;
            NombreOriginal = nombreOriginal;
        }
    }
}
