/*
 * Contracts for a network event list and its items. The list controller exposes a BindingList of
 * item controllers, which can be bound to the view, a state filter, and a way to clear completed
 * events. Each item reports change notifications and can be compared with other items for
 * ordering.
 */
using AoComponents.Model.Sucesos;
using AoComponents.Views.ListaSucesos;
using TelveRel;
using ZenteTo;
using System;
using System.ComponentModel;

namespace AoComponents.Controllers.ListaSucesos
{
    public interface IListaSucesosRedController : IController<IListaSucesosRedView>
    {
        BindingList<ISucesoRedController> SucesosControllers { get; }
        void LimpiarSucesosCompletados();

        FiltroEstadoSucesos Filtro { get; set; }
    }

    /// <summary>
    /// Each item has an id, source, type, start and end times, a name and a state, and it can be
    /// canceled on its own.
    /// </summary>
    public interface ISucesoRedController : INotifyPropertyChanged, IComparable<ISucesoRedController>
    {
        Guid SucesoId { get; }

        string Fuente { get; }

        TipoSuceso Tipo { get; }

        DateTime Inicio { get; }

        DateTime Fin { get; }

        string Nombre { get;}

        EstadoSuceso Estado { get; }

        void Cancelar();
    }
}
