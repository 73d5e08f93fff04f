/*
 * Adapts a permanent channel model to all three stream-creation parameter interfaces of the audio
 * library. Instances come only from the static factories. Each factory checks the channel's source
 * type and fills the member for that type: Resources or Device. The shared properties read
 * straight from the model, so they return its values at the time of reading. The getters for one
 * source type throw when read on a channel of another source type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AoComponents.Model;
using Evbeto.AIP;

namespace AoComponents.Services
{
    internal class ParametrosCreacionCanal : ILocalFilesStreamCreationParameters, IOnlineStreamCreationParameters, IOutputDeviceStreamCreationParameters
    {
        private readonly CanalPermanente _model;

        public static ILocalFilesStreamCreationParameters ParaArchivos(CanalPermanente canalPermanente)
        {
            // A mismatched source type throws InvalidOperationException, so parameters for one
            // kind of stream are never built from a channel of another kind.
            if (canalPermanente.TipoFuente != StreamContentType.LocalFiles)
            {
                throw new System.InvalidOperationException($"El tipo de parametros no es valido. {canalPermanente.TipoFuente} para {nameof(ILocalFilesStreamCreationParameters)}");
            }
            return new ParametrosCreacionCanal(canalPermanente);
        }

        public static IOnlineStreamCreationParameters ParaOnline(CanalPermanente canalPermanente,OnlineResource[] resourceFromLocation)
        {
            if (canalPermanente.TipoFuente != StreamContentType.Online)
            {
                throw new System.InvalidOperationException($"El tipo de parametros no es valido. {canalPermanente.TipoFuente} para {nameof(IOnlineStreamCreationParameters)}");
            }
            return new ParametrosCreacionCanal(canalPermanente) {Resources = resourceFromLocation};
        }

        public static IOutputDeviceStreamCreationParameters ParaDispositivoSalidaAudio (CanalPermanente canalPermanente, IEnumerable<SoundOutputDevice> devices)
        {
            if (canalPermanente.TipoFuente != StreamContentType.SoundOutputDevice)
            {
                throw new System.InvalidOperationException($"El tipo de parametros no es valido. {canalPermanente.TipoFuente} para {nameof(IOutputDeviceStreamCreationParameters)}");
            }
            // For an output-device channel, the first track entry holds the device name, which is
            // matched exactly against the given devices. An empty track list makes First throw.
            // Two devices with that name make SingleOrDefault throw. No match raises
            // FuentesNoValidasPermanenteException with SalidaAudioNoDisponible.
            var nombreSalida = canalPermanente.Pistas.First();
            var salida = devices.SingleOrDefault(s => s.Name == nombreSalida);
            if (salida == null)
            {
                throw new FuentesNoValidasPermanenteException(canalPermanente,ErrorFuentePermanente.SalidaAudioNoDisponible);
            }
            return new ParametrosCreacionCanal(canalPermanente) {Device = salida};
        }

        private ParametrosCreacionCanal(CanalPermanente permanente)
        {
            _model = permanente;
        }

        public bool Random
        {
            get { return _model.Aleatorio; }
        }

        public AudioQuality Quality
        {
            get { return _model.Calidad; }
        }

        public string Name
        {
            get { return _model.Nombre; }
        }

        public bool Repeat
        {
            get { return _model.Repeticion; }
        }

        public Guid UID
        {
            get { return _model.UID; }
        }

        public bool Stereo
        {
            get { return _model.EsEstereo; }
        }

        public string[] InitialTracks
        {
            get
            {
                if (_model.TipoFuente != StreamContentType.LocalFiles)
                {
                    throw new System.InvalidOperationException("Solo valido para canales de archivos locales");
                }
                return _model.Pistas;
            }
        }

        public string Location
        {
            get
            {
                if (_model.TipoFuente != StreamContentType.Online)
                {
                    throw new System.InvalidOperationException("Solo valido para canales de online");
                }
                // An online channel keeps its location in the first track entry, and an empty
                // track list makes First throw.
                return _model.Pistas.First();
            }
        }

        /// <summary>
        /// Only ParaOnline sets Resources, and only ParaDispositivoSalidaAudio sets Device.
        /// Otherwise they stay null.
        /// </summary>
        public OnlineResource[] Resources { get; private set; }
        public SoundOutputDevice Device { get; private set; }
    }
}
