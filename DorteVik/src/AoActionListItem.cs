/*
 * Declares the ways an action container can open, the actions reported for list items, and an
 * event-args type that carries one such action to ActionListItemEventHandler subscribers.
 */
using System;

namespace DorteVik
{
    /// <summary>
    /// Ways an action container can open; Nignuna is the zero default.
    /// </summary>
    public enum ActionContainerDespliegue
    {
        Nignuna,
        Click,
        DobleClick,
        RatonEncima,
        Vertical,
        Abajo,
        Izquierda
    }
    public enum ActionListItemAction
    {
        Added,
        Removed,
        Click
    }
    public delegate void ActionListItemEventHandler(object sender, ActionListItemEventArgs e);

    public class ActionListItemEventArgs : EventArgs
    {
        public ActionListItemEventArgs(ActionListItemAction accion)
        {
            Accion = accion;
        }

        /// <summary>
        /// Set only by the constructor, so handlers cannot change it.
        /// </summary>
        public ActionListItemAction Accion { get; }
    }
}
