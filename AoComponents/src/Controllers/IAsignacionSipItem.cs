using AoComponents.Model;
using System;
using System.Collections;
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador para un item de lista de asigancion Sip
    /// </summary>
    public interface IAsignacionSipItem
    {
        /// <summary>
        /// Nombre de la extensión
        /// </summary>
        string Extension { get;set ;}

        /// <summary>
        /// Nombre del dispositivo
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Relays activated for this assignment.
        /// </summary>
        RelayActivation[] Relays { get; set; }

        /// <summary>
        /// Readable summary of Relays for display.
        /// </summary>
        string RelaysDescription { get; }

        /// <summary>
        /// Marks the item as selected in the list.
        /// </summary>
        bool Selected { get; set; }

        /// <summary>
        /// Volume for this assignment.
        /// </summary>
        int Volume { get; set; }

        /// <summary>
        /// Describe the current errors in the model.
        /// </summary>
        IDictionary<string, string[]> Errors { get; }

        /// <summary>
        /// Invokes every time the error dictionary changes.
        /// </summary>
        event EventHandler ErrorsChanged;
    }
}
