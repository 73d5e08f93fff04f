/*
 * Controllers for a transfer list, which is cleared with Limpiar, and for each item, identified by
 * Guid, which can be started, paused or canceled.
 */
using System;

namespace AoComponents.Controllers
{
    public interface IListaTransferenciasController
    {
        void Limpiar();
    }

    public interface IListaTransferenciasItemController
    {
        Guid Id { get; }

        void Iniciar();
        void Pausar();
        void Cancelar();
    }
}
