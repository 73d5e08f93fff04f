/*
 * Event data describing tracks that moved within a list, each entry pairing a track with its old
 * and new index.
 */
using System;
using System.Collections.Generic;

namespace DorteVik
{
    public class AudioListPistasMovidasEventArgs : EventArgs
    {
        private PistaMovida[] _pistas;

        public AudioListPistasMovidasEventArgs(IList<PistaMovida> items)
        {
            this._pistas = new PistaMovida[items.Count];
            // This copies element by element, so later changes to the caller's list leave this
            // snapshot unchanged.
            for (int i = 0; i < this._pistas.Length; i++)
            {
                this._pistas[i] = items[i];
            }
        }

        public IList<PistaMovida> Pistas
        {
            get
            {
                return _pistas;
            }
        }

        public class PistaMovida
        {
            public AudioListTrack Pista;
            public int OldIndex;
            public int NewIndex;
        }
    }
}
