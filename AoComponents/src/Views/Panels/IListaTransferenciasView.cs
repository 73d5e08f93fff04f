/*
 * Lists transfers as their item controllers: a range of them is inserted in one call, and a single
 * one is removed by passing its controller.
 */
using System.Collections.Generic;
using AoComponents.Controllers;
using TelveRel;

namespace AoComponents.Views.Panels
{
    /// <summary>
    /// The file-transfer panel.
    /// </summary>
    public interface IListaTransferenciasView : IView
    {
        void BorrarItem(IListaTransferenciasItemController item);
        void InsertarRangoItems(IEnumerable<IListaTransferenciasItemController> items);
    }
}
