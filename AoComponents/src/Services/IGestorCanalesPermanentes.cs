/*
 * Keeps the permanent channels, which can be read all at once or by Guid. It adds one from an
 * IStreamPlayer at a start point, with flags to restore playback and devices, and it removes,
 * modifies, launches by UID and marks track changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AoComponents.Model;
using Evbeto.AIP;

namespace AoComponents.Services
{
    public interface IGestorCanalesPermanentes : ICanalesPermanentesInfoProvider
    {
        void AddCanalPermanente(IStreamPlayer streamPlayer, Point initLocation, bool restaurarReproduccion, bool restaurarDispositivos);
        bool RemoveCanalPermanente(Guid id);
        void ModificarCanalPermanente(Guid id, CanalPermanente canalModificado);
        void LanzarCanalPorUID(CanalPermanente permanente);
        void MarcarCambioPistas(Guid uid);
        IEnumerable<CanalPermanente> Permanentes { get; }
        CanalPermanente this[Guid id] { get; }
    }
}
