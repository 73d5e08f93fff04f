/*
 * Event data that carries one audio channel model, set in the constructor and read-only to outside
 * code.
 */
using System;
using AoComponents.Model;
using Evbeto.AIP;

namespace AoComponents.Services
{
    public class CanalAudioEventArgs : EventArgs
    {
        public CanalAudioEventArgs(Canal canal)
        {
            CanalAudio = canal;
        }

        public Canal CanalAudio { get; private set; }
    }
}
