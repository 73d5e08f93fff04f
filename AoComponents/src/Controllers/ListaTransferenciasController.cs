/*
 * Keeps the transfer list view in step with the transfer repository. New transfers are pushed into
 * a 500 ms action buffer, and the buffer inserts the whole batch into the view at once. Deletions
 * remove the matching item directly, or, if the transfer is still waiting in the buffer, are
 * remembered so the flush skips it. Both repository events are unsubscribed in OnFinalizing.
 */
using AoComponents.Helpers;
using AoComponents.Views.Panels;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador de la vista la lista de transferencias de ficheros.
    /// </summary>
    public class ListaTransferenciasController : BaseViewController<IListaTransferenciasView>, IListaTransferenciasController
    {
        private readonly ITransferRepository _gestor;
        private readonly ActionBuffer<ITransfer> _actionBuffer;
        /// <summary>
        /// The items currently shown, kept so a deletion can find its item by transfer Id.
        /// </summary>
        private readonly List<IListaTransferenciasItemController> _items = new List<IListaTransferenciasItemController>();
        /// <summary>
        /// Holds deletions that arrived before their transfer's item existed; emptied on every
        /// flush.
        /// </summary>
        private readonly List<ITransfer> _borradasEnBuffer = new List<ITransfer>();

        public ListaTransferenciasController(ITransferRepository gestorTransferencias)
        {
            _gestor = gestorTransferencias;
            _gestor.TransferCreated += _gestor_NuevaTransferencia;
            _gestor.TransferDeleted += _gestor_TransferenciaBorrada;
            // Transfers created within the same 500 ms window reach the view in one
            // InsertarRangoItems call.
            _actionBuffer = new ActionBuffer<ITransfer>(TimeSpan.FromMilliseconds(500), InsertarTransferenciasEnVista);
        }

        private void _gestor_TransferenciaBorrada(object sender, TransferEventArgs args)
        {
            // The deleted transfer may have no item yet, for example when it is still
            // waiting in the buffer; it is then skipped when the buffer is flushed.
            var borrar = _items.SingleOrDefault(item => item.Id == args.Transfer.Id);
            if (borrar == null)
            {
                _borradasEnBuffer.Add(args.Transfer);
                return;
            }
            _items.Remove(borrar);
            View.BorrarItem(borrar);
        }

        private void _gestor_NuevaTransferencia(object sender, TransferEventArgs args)
        {
            _actionBuffer.Push(args.Transfer);
        }

        private void InsertarTransferenciasEnVista(IEnumerable<ITransfer> transfers)
        {
            // A transfer created and deleted within the same buffer window never reaches the view.
            var items = transfers.Where(t => !_borradasEnBuffer.Any(b => b.Id == t.Id))
                .Select(t => new ListaTransferenciasItemController(t)).ToArray();
            _borradasEnBuffer.Clear();
            _items.AddRange(items);
            View.InsertarRangoItems(items);
        }

        protected override void OnFinalizing()
        {
            _gestor.TransferCreated -= _gestor_NuevaTransferencia;
            _gestor.TransferDeleted -= _gestor_TransferenciaBorrada;
            base.OnFinalizing();
        }

        public void Limpiar()
        {
            // Asks the repository to clear finished transfers; this controller only removes items
            // when TransferDeleted is raised.
            _gestor.ClearCompletedTransfers();
        }
    }
}
