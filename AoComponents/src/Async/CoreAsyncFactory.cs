using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace AoComponents.Async
{
    /// <summary>
    /// Factoría para operaciones asíncronas sobre los objetos principales de AIPCore
    /// </summary>
    public class CoreAsyncFactory
    {
        /// <summary>
        /// Source of players; its StreamDeleted event drives eviction of cached helpers.
        /// </summary>
        private readonly IAudioStreamControl _audioStreamControl;
        /// <summary>
        /// At most one helper per stream is kept; every access is done under a lock on this list.
        /// </summary>
        private readonly List<AudioStreamAsyncHelper> _cacheAudioStreamHelpers = new List<AudioStreamAsyncHelper>();

        /// <summary>
        /// Crea una nueva factoría para operaciones asíncronas
        /// </summary>
        /// <param name="audioStreamControl">Control desde el que se obtendrán los reproductores y streams de audio</param>
        public CoreAsyncFactory(IAudioStreamControl audioStreamControl)
        {
            _audioStreamControl = audioStreamControl;

            // When a stream is deleted, its helper is disposed and dropped so a later request for
            // that stream builds a new one.
            _audioStreamControl.StreamDeleted += (s, e) =>
            {
                lock (_cacheAudioStreamHelpers)
                {
                    // Matches on StreamNumber here, while lookup in CrearAudioStreamHelper matches
                    // on the stream ID.
                    var helper = _cacheAudioStreamHelpers.FirstOrDefault(ash => ash.Player.Stream.StreamNumber == e.IDStream);
                    if (helper != null)
                    {
                        helper.Dispose();
                        _cacheAudioStreamHelpers.Remove(helper);
                    }
                }
            };
        }

        /// <summary>
        /// Crea un nuevo <see cref="AudioStreamAsyncHelper"/> obtenido de la cache del factoría.
        /// </summary>
        /// <remarks>
        /// Si ya existe un helper para el stream especificado, se devuelve el de la cache.
        /// </remarks>
        /// <param name="uidStream">Identificador del stream del reproductor de audio</param>
        /// <returns>El helper o <c>null</c> si el reproductor de audio especificado no fue encontrado</returns>
        public AudioStreamAsyncHelper CrearAudioStreamHelper(Guid uidStream)
        {
            lock (_cacheAudioStreamHelpers)
            {
                // Returns the cached helper, so callers share one instance per stream and must not
                // dispose it themselves.
                var helper = _cacheAudioStreamHelpers.Find((ash) => ash.Player.Stream.ID == uidStream);
                if (helper != null)
                {
                    return helper;
                }

                // SingleOrDefault throws if two local-file players share the same stream ID.
                var streamPlayer = _audioStreamControl.PlayerRepository.LocalFilesStreamPlayers.SingleOrDefault(p => p.Stream.ID == uidStream);
                if (streamPlayer == null)
                {
                    return null;
                }

                // Creating and caching under the same lock keeps two threads from adding duplicate
                // helpers for one stream.
                helper = new AudioStreamAsyncHelper(streamPlayer);
                _cacheAudioStreamHelpers.Add(helper);
                return helper;
            }
        }

    }
}
