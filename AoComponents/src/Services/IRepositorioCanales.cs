/*
 * Finds a Canal by Guid, deletes by Guid and lists channels, with events for new, destroyed and
 * being-deleted channels.
 */
using System;
using System.Collections.Generic;
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IRepositorioCanales
    {
        Canal CanalPorGuid(Guid uid);
        void Borrar(Guid uid);
        IEnumerable<Canal> Canales { get; }

        event CanalAudioEventHandler CanalNuevo;
        event CanalAudioDestruidoEventHandler CanalDestruido;
        event BorrandoCanalAudioEventHandler BorrandoCanal;
    }
}
