/*
 * Keeps groups keyed by name. A group can be created, deleted, renamed, looked up or given a new
 * device set, and the events report groups added, changed or deleted.
 */
using System.Collections.Generic;
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IRepositorioGrupos
    {
        IEnumerable<Grupo> Grupos { get; }
        Grupo CrearNuevoGrupo(string nombre);
        void BorrarGrupo(string nombre);
        void CambiarNombreGrupo(string nombreActual, string nuevoNombre);
        Grupo GrupoPorNombre(string nombre);
        void ActualizarDispositivos(string nombre, IEnumerable<Dispositivo> dispositivos);

        event GrupoEventHandler GrupoAdded;
        event GrupoEventHandler GrupoChanged;
        event GrupoEventHandler GrupoDeleted;
    }
}
