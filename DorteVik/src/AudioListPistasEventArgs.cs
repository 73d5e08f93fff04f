/*
 * Event data carrying a snapshot of audio tracks, copied from the caller's list into a private
 * array.
 */
using System;
using System.Collections.Generic;

namespace DorteVik
{
    public class AudioListPistasEventArgs : EventArgs
    {
        private AudioListTrack[] _pistas;

        public AudioListPistasEventArgs(IList<AudioListTrack> pistas)
        {
            this._pistas = new AudioListTrack[pistas.Count];
            pistas.CopyTo(_pistas, 0);
        }

        public IList<AudioListTrack> Pistas
        {
            get
            {
                // As a fixed-size array, this list throws on Add or Remove.
                return _pistas;
            }
        }
    }
}
