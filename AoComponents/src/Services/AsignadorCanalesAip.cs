/*
 * Joins devices to audio streams and releases them through the stream controller. Asignar checks
 * that the stream id exists before it joins each device's MAC to that stream. AsignarEmisor
 * resolves a sender device by MAC, finds the external stream it is the source of, and passes that
 * stream's id to Asignar. Liberar releases each device's MAC without looking up any stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AoComponents.Model;
using Evbeto.AIP;

namespace AoComponents.Services
{
    public class AsignadorCanalesAip : IAsignadorCanales
    {
        private readonly IAudioStreamControl _audioStreamControl;
        private readonly IDeviceControl _deviceControl;

        public AsignadorCanalesAip(IAudioStreamControl audioControl, IDeviceControl deviceControl)
        {
            _audioStreamControl = audioControl;
            _deviceControl = deviceControl;
        }

        public void Asignar(Guid uidCanal, IEnumerable<Dispositivo> dispositivos)
        {
            // Only the controller's Streams collection is searched, and an id that matches none
            // ends the call without joining anything or reporting it.
            var canal = CanalPorGuid(uidCanal);
            if (canal == null)
            {
                return;
            }
            foreach (var dispositivo in dispositivos)
            {
                _audioStreamControl.JoinToAudioStream(dispositivo.MAC, uidCanal);
            }
        }

        private AipStream CanalPorGuid(Guid id)
        {
            // SingleOrDefault gives null when no stream matches and throws if two streams share
            // the id.
            return _audioStreamControl.Streams.SingleOrDefault(st => st.ID == id);
        }

        public void AsignarEmisor(string macEmisor, IEnumerable<Dispositivo> dispositivos)
        {
            var emisor = _deviceControl.DeviceByMac(macEmisor);
            if (emisor == null)
            {
                throw new DeviceNotFoundException("No se encontro el emisor buscado");
            }
            // A device that exists but is not an emitter is skipped silently. A missing device
            // throws instead.
            if (emisor.Type != DeviceType.Emitter)
            {
                return;
            }
            // Null when the sender has no external stream, in which case nothing is joined.
            var streamEmisor = _audioStreamControl.ExternalStreams.SingleOrDefault(st => st.SourceMAC == macEmisor);
            // If the sender is the source of no external stream, no device is joined.
            if (streamEmisor == null)
            {
                return;
            }
            Asignar(streamEmisor.ID, dispositivos);
        }

        public void Liberar(IEnumerable<Dispositivo> dispositivos)
        {
            foreach (var macDispositivo in dispositivos.Select(d => d.MAC))
            {
                _audioStreamControl.ReleaseFromAudioStream(macDispositivo);
            }
        }
    }
}
