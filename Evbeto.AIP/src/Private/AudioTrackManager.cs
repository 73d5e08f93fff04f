using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// Esta clase se encarga del control de los metadatos de la pista de audio que está en reproducción.
    /// </summary>
    public class AudioTrackManager
    {
        private readonly List<TrackMetadata> _metadata = new List<TrackMetadata>();

        #region Private methods

        /// <summary>
        /// Hace un intercambio de posiciones entre dos ids de pistas diferentes
        /// </summary>
        /// <param name="trackId1">El primer id de pista</param>
        /// <param name="trackPosition1">El nuevo indice de posicion para la primera pista</param>
        /// <param name="trackId2">El segundo id de pista</param>
        /// <param name="trackPosition2">El nuevo indice de posicion para la segunda pista</param>
        private void SwitchPositions(Guid trackId1, uint trackPosition1, Guid trackId2, uint trackPosition2)
        {
            // One pass sets both entries, and any entry whose id matches appears once in the list.
            lock (this._metadata)
            {
                foreach (var tm in this._metadata)
                {
                    if (tm.TrackID == trackId1)
                        tm.Position = trackPosition1;
                    if (tm.TrackID == trackId2)
                        tm.Position = trackPosition2;
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Desplaza una pista de audio a una nueva posición en la lista de reproducción.
        /// </summary>
        /// <param name="trackId">La pista de audio a mover.</param>
        /// <param name="newPosition">La nueva posición de la pista.</param>
        /// <remarks>Mueve cíclicamente la pista a la nueva posición</remarks>
        public void MoveTrack(Guid trackId, int newPosition)
        {
            // The whole move runs under the lock so no other call sees the list half reordered.
            lock (this._metadata)
            {
                var tm = this._metadata.SingleOrDefault(m => m.TrackID == trackId);

                // An unknown id does nothing; SingleOrDefault throws if the id appears twice.
                if (tm == null)
                    return;
                // Positions are assumed to be contiguous from 0, so the index in the sorted array
                // equals the position.
                var tmetadata = (from m in this._metadata select m).OrderBy(m => m.Position).ToArray();

                // newPosition must be below the number of tracks, or the swap at i + 1 runs past
                // the array.
                if (tm.Position < newPosition)
                {
                    // Bubbles the track up one step at a time, e.g. moving position 1 to 3 in
                    // [A,B,C,D] gives [A,C,D,B].
                    for (var i = Convert.ToInt32(tm.Position); i < newPosition; i++)
                    {
                        var track = tmetadata[i];
                        tmetadata[i] = tmetadata[i + 1];
                        tmetadata[i + 1] = track;
                    }
                }
                else if (tm.Position > newPosition)
                {
                    // Bubbles the track down, e.g. moving position 3 to 1 in [A,B,C,D] gives
                    // [A,D,B,C]; a negative newPosition would index at -1.
                    for (var i = Convert.ToInt32(tm.Position) - 1; i >= newPosition; i--)
                    {
                        var track = tmetadata[i];
                        tmetadata[i] = tmetadata[i + 1];
                        tmetadata[i + 1] = track;
                    }
                }

                // Renumbers every track from its index so positions are again 0..n-1 with no gaps.
                for (var i = tmetadata.Length - 1; i >= 0; i--)
                {
                    tmetadata[i].Position = Convert.ToUInt32(i);
                }
            }
        }

        public void AddTrack(uint position)
        {
            AddTrack(position, string.Empty);
        }

        /// <summary>
        /// Agrega una pista de audio al manager.
        /// </summary>
        /// <param name="position">La posición de la pista de audio que se quiere agregar.</param>
        public void AddTrack(uint position, string alternativeName)
        {
            // Adds without checking or shifting existing positions, so the caller must give a free
            // position to keep them contiguous.
            var metadata = new TrackMetadata(position);
            lock (this._metadata)
            {
                this._metadata.Add(metadata);
                metadata.AlternativeName = alternativeName;
            }
        }

        /// <summary>
        /// Obtiene los metadatos de una pista por su posición de reproducción.
        /// </summary>
        /// <param name="position">La posición de reproducción de la pista.</param>
        /// <returns>Los metadatos de la pista en la posición indicada, <c>null</c> si no existe.</returns>
        public TrackMetadata GetTrackMetadata(int position)
        {
            TrackMetadata tmf = null;
            lock (this._metadata)
            {
                foreach (var tm in this._metadata)
                    if (tm.Position == position)
                    {
                        tmf = tm;
                        break;
                    }
            }
            return tmf;
        }

        /// <summary>
        /// Remueve la pista de audio indicada.
        /// </summary>
        /// <param name="trackId">La pista de audio a remover.</param>
        public void RemoveTrack(Guid trackId)
        {
            lock (this._metadata)
            {
                TrackMetadata metadatos = null;
                // Searches from the end, so when ids repeat the entry added last is removed.
                for (var i = this._metadata.Count - 1; i >= 0; i--)
                    if (this._metadata[i].TrackID == trackId)
                    {
                        metadatos = this._metadata[i];
                        break;
                    }

                if (metadatos == null)
                    return;

                this._metadata.Remove(metadatos);

                var tm2 = (from m in this._metadata select m).OrderBy(m => m.Position).ToArray();

                // Only tracks past the removed slot are renumbered, each shifted down by one, e.g.
                // removing position 1 of [0,1,2,3] makes 2,3 become 1,2.
                for (var i = Convert.ToInt32(metadatos.Position); i < tm2.Length; i++)
                {
                    tm2[i].Position = Convert.ToUInt32(i);
                }
            }
        }

        /// <summary>
        /// Devuelve la posición de reproducción de la pista indicada.
        /// </summary>
        /// <param name="trackId">La pista de audio buscada.</param>
        /// <returns>-1 si no existe la pista</returns>
        public int GetTrackPosition(Guid trackId)
        {
            var position = -1;
            lock (this._metadata)
            {
                foreach (var tm in this._metadata)
                    if (tm.TrackID == trackId)
                    {
                        position = Convert.ToInt32(tm.Position);
                        break;
                    }
            }
            return position;
        }
        #endregion
    }
}
