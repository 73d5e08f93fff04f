/*
 * Plays audio files through one libVLC player and a libVLC media list, and keeps a managed
 * MediaInfo list aligned with that media list by index. Entries are added by path and identified
 * by Guid, and Play, Remove and CanPlay work on the shared index. A GCHandle to the player is
 * passed to libVLC so the static end-of-media callback can call Stop. Stop raises Stopped through
 * the synchronization context captured at construction, while Playing is raised on the calling
 * thread. Dispose releases the native objects and the handle once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Evbeto.AIP.Services.Player
{
    public class SimplePlayer: IDisposable
    {
        /// <summary>
        /// Returns the backing list itself; positions match the native media list.
        /// </summary>
        public IEnumerable<MediaInfo> MediaInfo
        {
            get
            {
                return this._mediaInfo;
            }
        }

        /// <summary>
        /// Entry i describes native media i. Play, MediaInfoAt, CanPlay and RemoveMediaByID depend
        /// on this, so every add and remove must change both lists together.
        /// </summary>
        private List<MediaInfo> _mediaInfo = new List<MediaInfo>();
        /// <summary>
        /// -1 means nothing is playing; otherwise this is the index of the playing entry.
        /// </summary>
        private int _current = -1;

        private IntPtr _vlc_instance;
        private IntPtr _vlc_player;
        private IntPtr _vlc_media_collection;
        /// <summary>
        /// A normal handle keeps this player alive, even if unreferenced elsewhere, until Dispose
        /// frees it, and it gives libVLC an opaque pointer back to the player.
        /// </summary>
        private GCHandle _gcThis;
        private IntPtr _vlc_events;
        /// <summary>
        /// libVLC holds only a pointer to the callback, so the delegate is kept here where the
        /// garbage collector cannot reclaim it.
        /// </summary>
        private static readonly Vlc.VlcEventCallback _endReachedCallback = vlc_cb_end_reached;

        /// <summary>
        /// Stopped is delivered through this context, which lets handlers run on the constructing
        /// thread even when the stop comes from libVLC's thread.
        /// </summary>
        private SynchronizationContext _uiContext;
        private bool _disposed;


        public event EventHandler Stopped;
        public event EventHandler Playing;

        public bool IsPlaying
        {
            get
            {
                // This is based on the stored index, not on querying libVLC, so it stays true from
                // a successful Play until Stop resets _current.
                return _current >= 0;
            }
        }

        public MediaInfo Current
        {
            get
            {
                if (_current < 0)
                {
                    return null;
                }

                return _mediaInfo[this._current];
            }
        }

        public int Volume
        {
            get
            {
                return GetCurrentVolume();
            }
            set
            {
                SetCurrentVolume(value);
            }
        }

        public SimplePlayer()
        {
            // This is allocated before any native object so its pointer can be passed as callback
            // data below.
            _gcThis = GCHandle.Alloc(this);
            IntPtr contextPointer = GCHandle.ToIntPtr(_gcThis);

            this._vlc_instance = Vlc.libvlc_new(0, "");
            this._vlc_player = Vlc.libvlc_media_player_new(this._vlc_instance);
            this._vlc_events = Vlc.libvlc_media_player_event_manager(this._vlc_player);

            this._vlc_media_collection = Vlc.libvlc_media_list_new(this._vlc_instance);

            // The end-reached callback is attached only when a handle pointer exists. Otherwise
            // the handle is freed, and the end of a track no longer triggers Stop or Stopped.
            if (contextPointer != IntPtr.Zero)
            {
                Vlc.libvlc_event_attach(this._vlc_events, Vlc.libvlc_event_e.libvlc_MediaPlayerEndReached, _endReachedCallback, GCHandle.ToIntPtr(this._gcThis));
            }
            else
            {
                this._gcThis.Free();
            }
            
            this._uiContext = SynchronizationContext.Current;

            if (this._uiContext == null)
            {
                // With no current context, a plain SynchronizationContext is used, whose Send runs
                // the handler synchronously on the calling thread.
                this._uiContext = new SynchronizationContext();
            }
        }

        private static void vlc_cb_end_reached(IntPtr ev, IntPtr data)
        {
            // This runs on libVLC's event thread; it recovers the player from the handle and stops
            // it, which raises Stopped through the captured context.
            SimplePlayer sp = GCHandle.FromIntPtr(data).Target as SimplePlayer;
            sp.Stop();
        }

        public void Dispose()
        {
            // A second call returns early, so native objects and the handle are released only
            // once.
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;

            Vlc.libvlc_media_list_release(this._vlc_media_collection);
            // The callback is detached before the player and the instance are released, and the
            // player before the instance it was created from.
            Vlc.libvlc_event_detach(this._vlc_events, Vlc.libvlc_event_e.libvlc_MediaPlayerEndReached, _endReachedCallback, IntPtr.Zero);
            Vlc.libvlc_media_player_release(this._vlc_player);
            Vlc.libvlc_release(this._vlc_instance);

            // This is guarded because the constructor may already have freed the handle.
            if (this._gcThis.IsAllocated)
            {
                this._gcThis.Free();
            }
        }

        public void Clear()
        {
            Vlc.libvlc_media_list_lock(this._vlc_media_collection);

            // Index 0 is removed until libVLC reports failure (non-zero), with the list locked
            // throughout. If the native list is already empty the body never runs, and _mediaInfo
            // is left as it was.
            while (Vlc.libvlc_media_list_remove_index(this._vlc_media_collection, 0) == 0)
            {
                this._mediaInfo.Clear();
            }

            Vlc.libvlc_media_list_unlock(this._vlc_media_collection);
        }

        public Guid AddFromPath(string rutaArchivo)
        {
            Uri fichero = new Uri(rutaArchivo);
            var vlc_media = Vlc.libvlc_media_new_location(this._vlc_instance, fichero.AbsoluteUri);

            if (vlc_media == IntPtr.Zero)
            {
                // Thrown when libVLC cannot create a media item for the path, before anything is
                // added.
                throw new System.IO.FileLoadException("Archivo no válido " + rutaArchivo);
            }

            Vlc.libvlc_media_parse(vlc_media);
            // Parsing loads the duration and tags; milliseconds become whole seconds, so 183,400
            // ms gives 183.
            long dur = Vlc.libvlc_media_get_duration(vlc_media) / 1000;

            // The native and managed adds happen under the same lock so both lists grow together
            // and stay index-aligned.
            Vlc.libvlc_media_list_lock(this._vlc_media_collection);
            Vlc.libvlc_media_list_add_media(this._vlc_media_collection, vlc_media);

            IntPtr ptrTitulo = Vlc.libvlc_media_get_meta(vlc_media, Vlc.libvlc_meta_t.libvlc_meta_Title);
            IntPtr ptrAutor = Vlc.libvlc_media_get_meta(vlc_media, Vlc.libvlc_meta_t.libvlc_meta_Artist);

            // Missing tags come back as null pointers, and PtrToStringAnsi turns these into null
            // Titulo or Autor.
            var info = new MediaInfo()
            {
                Ruta = rutaArchivo,
                Titulo = Marshal.PtrToStringAnsi(ptrTitulo),
                Autor = Marshal.PtrToStringAnsi(ptrAutor),
                Duracion = TimeSpan.FromSeconds(dur)
            };

            this._mediaInfo.Add(info);

            Vlc.libvlc_media_list_unlock(this._vlc_media_collection);

            return info.ID;
        }

        public void AddRangeFromPath(IEnumerable<string> rutasArchivos)
        {
            foreach (string ruta in rutasArchivos)
            {
                AddFromPath(ruta);
            }
        }
        
        public void Play(int idxMediaInfo)
        {
            // Indexes outside the native list are ignored without any event.
            if (idxMediaInfo >= 0 && idxMediaInfo < Vlc.libvlc_media_list_count(this._vlc_media_collection))
            {
                bool isPlaying = Vlc.libvlc_media_player_is_playing(this._vlc_player);

                // An active track is stopped first, so listeners see Stopped before the new
                // Playing.
                if (isPlaying)
                {
                    Vlc.libvlc_media_player_stop(this._vlc_player);
                    OnStopped();
                }

                var vlc_media = Vlc.libvlc_media_list_item_at_index(this._vlc_media_collection, idxMediaInfo);
                Vlc.libvlc_media_player_set_media(this._vlc_player, vlc_media);

                // _current changes only when libVLC accepts the play request (0). On failure
                // IsPlaying keeps whatever the stop step left.
                if (Vlc.libvlc_media_player_play(this._vlc_player) == 0)
                {
                    this._current = idxMediaInfo;
                    OnPlaying();
                }
            }
        }

        public void Play(Guid idMediaInfo)
        {
            // The Guid is mapped to its index; unknown IDs do nothing.
            int idxMediaInfo = this._mediaInfo.FindIndex(m => m.ID == idMediaInfo);

            if (idxMediaInfo >= 0)
            {
                Play(idxMediaInfo);
            }
        }


        private void OnStopped()
        {
            // This is reset before raising, so handlers see IsPlaying false and Current null.
            _current = -1;

            // Send blocks until the handlers finish. With the fallback context they run on the
            // calling thread, which for end of media is libVLC's event thread.
            _uiContext.Send(_ =>
            {
                Stopped?.Invoke(this, EventArgs.Empty);
            }, null);

        }

        private void OnPlaying()
        {
            // Raised directly on the caller's thread, unlike Stopped.
            Playing?.Invoke(this, EventArgs.Empty);
        }


        public void Stop()
        {
            // Does nothing when nothing is playing, so Stopped is not raised twice.
            if (this._current > -1)
            {
                bool isPlaying = Vlc.libvlc_media_player_is_playing(this._vlc_player);

                // Stopped is raised even when libVLC has already stopped, as happens when this
                // runs from the end-reached callback.
                if (isPlaying)
                {
                    Vlc.libvlc_media_player_stop(this._vlc_player);
                }

                OnStopped();
            }
        }

        public MediaInfo MediaInfoAt(int idx)
        {
            // Bounds are checked against the native count, which matches the managed list while
            // the two stay aligned.
            if (idx < 0 || idx >= Vlc.libvlc_media_list_count(this._vlc_media_collection))
            {
                return null;
            }

            return this._mediaInfo[idx];
        }

        public MediaInfo MediaInfoByID(Guid id)
        {
            return this._mediaInfo.Find(m => m.ID == id);  
        }

        public bool RemoveMediaByID(Guid id)
        {
            bool r = false;

            Vlc.libvlc_media_list_lock(this._vlc_media_collection);

            int i = 0;

            for (i = 0; i < this._mediaInfo.Count; i++)
            {
                if (this._mediaInfo[i].ID == id)
                {
                    break;
                }
            }

            // When the scan finds no match, i equals Count and false is returned.
            if (i < this._mediaInfo.Count)
            {
                // The native removal comes first, and the managed entry is removed only if it
                // succeeds, which keeps the indexes aligned.
                r = Vlc.libvlc_media_list_remove_index(this._vlc_media_collection, i) == 0;

                if (r)
                {
                    this._mediaInfo.RemoveAt(i);
                }
            }

            Vlc.libvlc_media_list_unlock(this._vlc_media_collection);

            return r;
        }

        public Guid DuplicateByID(Guid id)
        {
            MediaInfo info = MediaInfoByID(id);

            if (info == null)
            {
                // An unknown ID throws instead of returning an empty Guid.
                throw new NullReferenceException();
            }

            // The stored path is added again as a new entry with its own ID at the end of the
            // list.
            return AddFromPath(info.Ruta);
        }

        public bool CanPlay(Guid id)
        {
            // Probes whether an entry plays: it loads the entry into the player, starts it, checks
            // is_playing up to 10 times every 200 ms (about 2 s), then stops it. This blocks the
            // caller, raises neither Playing nor Stopped, and leaves the probed media set on the
            // player.
            bool r = false;

            for (int i = 0; i < this._mediaInfo.Count; i++ )
            {
                if (this._mediaInfo[i].ID != id)
                {
                    continue;
                }

                Vlc.libvlc_media_list_lock(this._vlc_media_collection);
                var vlc_media = Vlc.libvlc_media_list_item_at_index(this._vlc_media_collection, i);
                Vlc.libvlc_media_player_set_media(this._vlc_player, vlc_media);

                int resultado = Vlc.libvlc_media_player_play(this._vlc_player);

                // libVLC's play returns 0 on success and -1 on error, so only an accepted request
                // is polled and then stopped.
                if (resultado >= 0)
                {
                    for (int intentos = 10; intentos > 0; --intentos)
                    {
                        Thread.Sleep(200);

                        if (Vlc.libvlc_media_player_is_playing(this._vlc_player))
                        {
                            r = true;
                            break;
                        }
                    }

                    Vlc.libvlc_media_player_stop(this._vlc_player);
                }

                Vlc.libvlc_media_list_unlock(this._vlc_media_collection);
            }

            return r;
        }


        private int GetCurrentVolume()
        {
            return Vlc.libvlc_audio_get_volume(this._vlc_player);
        }

        private void SetCurrentVolume(int volume)
        {
            // The volume is clamped to 0..100, so 150 becomes 100 and -5 becomes 0.
            volume = Math.Max(volume, 0);
            volume = Math.Min(volume, 100);

            Vlc.libvlc_audio_set_volume(this._vlc_player, volume);
        }
    }
}
