/*
 * Converts events in both directions between the application's Evento model and the Gate API's
 * Event and NewEvent shapes. Trigger type, source type and audio quality are mapped through three
 * static tuple tables, each read in whichever direction the call needs, so a value missing from a
 * table throws KeyNotFoundException. On the application side the trigger sensor is a full sensor
 * name; on the Gate side it is a numeric index. Device names for actions read from Gate come from
 * the resolver passed to the constructor, called once per action MAC.
 */
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using FnsSensor = Evbeto.AIP.IO.Sensors.SensorNameBuilder;

namespace AoComponents.Services.Eventos
{
    using Gate = Evbeto.AIP.GateApiClient;
    public class GateEventModelConverter
    {
        /// <summary>
        /// Called with each action's MAC in ToDispositivosParaEvento to fill the device name; it is
        /// only used when reading Gate events.
        /// </summary>
        readonly Func<string, string> _nameResolver;

        public GateEventModelConverter(Func<string, string> nameResolver) => _nameResolver = nameResolver;

        /// <summary>
        /// Activo is always set to true and Uri is not read. A null Quality falls back to Low,
        /// which becomes Baja. A null SpecialVolume becomes the default value of the field's type.
        /// </summary>
        public AoComponents.Model.Events.Evento ToGoModel(Gate.Event ev)
        {
            // Stream has no entry in the source-type table, so it is rejected here with a readable
            // message before the lookup would throw.
            if (ev.SourceType == Gate.EventSourceType.Stream)
                throw new NotImplementedException("AIP GO eventos does not support source as stream");

            // ToGateModel and the other writers expect the last '/'-separated segment of this name
            // to parse as the sensor index.
            var triggerSensorName = FnsSensor.CreateName(ev.Trigger.Mac, "digital/input", ev.Trigger.Sensor);

            // ToArray enumerates the lazy action conversion now, so the name resolver runs during
            // this call rather than later.
            var evento = new AoComponents.Model.Events.Evento
            {
                Activo = true,
                ID = ev.Id,
                Nombre = ev.Name,
                Calidad = ToCalidad(ev.Quality ?? Gate.AudioQuality.Low),
                Archivo = ev.FileId,
                MacEmisor = ev.EmitterMac,
                TipoFuente = ToTipoFuenteEvento(ev.SourceType),
                VolumenGeneral = ev.SpecialVolume ?? default,
                Disparo = new AoComponents.Model.Events.DisparoEvento
                {
                    MacDispositivo = ev.Trigger.Mac,
                    Sensor = triggerSensorName,
                    Tipo = ToTipoDisparoEvento(ev.Trigger.Type),
                    Duracion = ev.Trigger.Duration
                },
                Dispositivos = ToDispositivosParaEvento(ev.Actions).ToArray()
            };

            return evento;
        }

        /// <summary>
        /// Used for events that already exist, since Id is copied. Uri is always sent as null, and
        /// relays are sent as active indices via ToDeviceActions.
        /// </summary>
        public Gate.Event ToGateModel(AoComponents.Model.Events.Evento ev)
        {
            // None is not in the source-type table, so this check gives a clear message before the
            // lookup fails. Nada maps to None and passes.
            if (ev.TipoFuente == AoComponents.Model.Events.TipoFuenteEvento.None)
                throw new NotImplementedException("AIP Gate does not support events with none source");

            var gateEvent = new Gate.Event
            {
                Id = ev.ID,
                Name = ev.Nombre,
                Quality = ToAudioQuality(ev.Calidad),
                EmitterMac = ev.MacEmisor,
                FileId = ev.Archivo,
                SourceType = ToEventSourceType(ev.TipoFuente),
                SpecialVolume = ev.VolumenGeneral,
                Uri = null, // Campo no soportado
                Trigger = new Gate.EventTrigger
                {
                    Type = ToEventTriggerType(ev.Disparo.Tipo),
                    Mac = ev.Disparo.MacDispositivo,
                    Sensor = ExtractSensorIndex(ev.Disparo.Sensor),
                    Duration = ev.Disparo.Duracion
                },
                Actions = ToDeviceActions(ev.Dispositivos).ToArray()
            };

            return gateEvent;
        }

        /// <summary>
        /// Same mapping as ToGateModel but with no Id and no None check, so TipoFuenteEvento.None
        /// reaches the source table and throws KeyNotFoundException.
        /// </summary>
        public Gate.NewEvent ToGateNewModel(AoComponents.Model.Events.Evento ev)
        {
            var gateEvent = new Gate.NewEvent
            {
                Name = ev.Nombre,
                Quality = ToAudioQuality(ev.Calidad),
                EmitterMac = ev.MacEmisor,
                FileId = ev.Archivo,
                SourceType = ToEventSourceType(ev.TipoFuente),
                SpecialVolume = ev.VolumenGeneral,
                Uri = null, // Campo no soportado
                Trigger = new Gate.EventTrigger
                {
                    Type = ToEventTriggerType(ev.Disparo.Tipo),
                    Mac = ev.Disparo.MacDispositivo,
                    Sensor = ExtractSensorIndex(ev.Disparo.Sensor),
                    Duration = ev.Disparo.Duracion
                },
                Actions = ToDeviceActions(ev.Dispositivos).ToArray()
            };

            return gateEvent;
        }

        /// <summary>
        /// Identical to ToGateNewModel except that the trigger sensor index comes from
        /// ExtractSensorIndexIo and is cast to uint.
        /// </summary>
        public Gate.NewEvent ToGateNewModelIo(AoComponents.Model.Events.Evento ev, int numPlacasReles)
        {
            var gateEvent = new Gate.NewEvent
            {
                Name = ev.Nombre,
                Quality = ToAudioQuality(ev.Calidad),
                EmitterMac = ev.MacEmisor,
                FileId = ev.Archivo,
                SourceType = ToEventSourceType(ev.TipoFuente),
                SpecialVolume = ev.VolumenGeneral,
                Uri = null, // Campo no soportado
                Trigger = new Gate.EventTrigger
                {
                    Type = ToEventTriggerType(ev.Disparo.Tipo),
                    Mac = ev.Disparo.MacDispositivo,
                    Sensor = (uint)ExtractSensorIndexIo(ev.Disparo.Sensor, numPlacasReles),
                    Duration = ev.Disparo.Duracion
                },
                Actions = ToDeviceActions(ev.Dispositivos).ToArray()
            };

            return gateEvent;
        }

        /// <summary>
        /// Reads single digits at fixed positions. After the first '-', the first character is
        /// placaSalida and the third is salida, and the result is 4 * placaSalida + salida. For
        /// example, "2x3" after the dash gives 4*2+3 = 11. Each part is one digit, so the result is
        /// 0..45. A non-digit at those positions throws FormatException. With no '-', IndexOf
        /// returns -1 and the name is read from its start.
        /// </summary>
        private static int ExtractSensorIndexIo(string sensorName, int numPlacasReles)
        {
            int placaEntrada = Int32.Parse(sensorName.Substring(sensorName.Length - 3, 1));
            int vorigen = sensorName.IndexOf("-");
            string s = sensorName.Substring(vorigen + 1);
            int placaSalida = Int32.Parse(s.Substring(0, 1));
            int salida = Int32.Parse(s.Substring(2, 1));

            return (4 * placaSalida + salida);
        }

        /// <summary>
        /// Takes the text after the last '/' as the index, so "a/b/7" gives 7. Non-numeric or
        /// negative text throws FormatException or OverflowException.
        /// </summary>
        private static uint ExtractSensorIndex(string sensorName) => Convert.ToUInt32(sensorName.Split('/').Last());

        /// <summary>
        /// Lazy iterator: nothing runs until the caller enumerates it. The true flag on WithRelays
        /// mirrors RelayIndices(true) in ToDeviceActions.
        /// </summary>
        private IEnumerable<AoComponents.Model.Devices.DeviceWithActions> ToDispositivosParaEvento(IEnumerable<Gate.DeviceActions> actions)
        {
            foreach (var action in actions)
                yield return DeviceWithActionsBuilder
                    .ForDevice(action.Mac, _nameResolver(action.Mac))
                    .UseAudio(action.Audio)
                    .WithRelays(action.Relays, true)
                    .Create();
        }

        /// <summary>
        /// Select is lazy; the ToArray calls in the Gate writers force it.
        /// </summary>
        private IEnumerable<Gate.DeviceActions> ToDeviceActions(IEnumerable<AoComponents.Model.Devices.DeviceWithActions> dispositivos)
        {
            return dispositivos.Select(dispositivo => new Gate.DeviceActions
            {
                Mac = dispositivo.MAC,
                Audio = dispositivo.UseAudio(),
                Relays = dispositivo.Actions.RelayIndices(true).ToArray() // Para eventos siempre enviamos los relés activos
            });
        }

        /// <summary>
        /// Any trigger type or TipoDisparoEvento without a pair here throws KeyNotFoundException in
        /// either direction.
        /// </summary>
        private static Tuple<AoComponents.Model.Events.TipoDisparoEvento, Gate.EventTriggerType>[] MapTipoDisparoTriggerType =
        {
            Tuple.Create(TipoDisparoEvento.Nivel, Gate.EventTriggerType.Level), // En el caso de sensor digital se estará en el Trigger como Nivel
            Tuple.Create(TipoDisparoEvento.PulsoDuracionAudio, Gate.EventTriggerType.PulseAudio),
            Tuple.Create(TipoDisparoEvento.PulsoDuracionTiempo, Gate.EventTriggerType.PulseTime)
        };

        /// <summary>
        /// The dictionary is rebuilt from the tuple table on every call. One table therefore drives
        /// both directions, and adding a pair updates both.
        /// </summary>
        private AoComponents.Model.Events.TipoDisparoEvento ToTipoDisparoEvento(Gate.EventTriggerType type) => MapTipoDisparoTriggerType.ToDictionary(t => t.Item2, t => t.Item1)[type];
        private Gate.EventTriggerType ToEventTriggerType(AoComponents.Model.Events.TipoDisparoEvento tipo) => MapTipoDisparoTriggerType.ToDictionary(t => t.Item1, t => t.Item2)[tipo];


        /// <summary>
        /// Stream has no pair, which is why ToGoModel rejects it beforehand; Nada and None map to
        /// each other.
        /// </summary>
        private static Tuple<AoComponents.Model.Events.TipoFuenteEvento, Gate.EventSourceType>[] MapTipoFuenteSourceType =
        {
            Tuple.Create(TipoFuenteEvento.ArchivoAudio, Gate.EventSourceType.File),
            Tuple.Create(TipoFuenteEvento.Emisor, Gate.EventSourceType.Emitter),
            Tuple.Create(TipoFuenteEvento.Nada, Gate.EventSourceType.None)
        };

        private AoComponents.Model.Events.TipoFuenteEvento ToTipoFuenteEvento(Gate.EventSourceType sourceType) => MapTipoFuenteSourceType.ToDictionary(t => t.Item2, t => t.Item1)[sourceType];
        private Gate.EventSourceType ToEventSourceType(AoComponents.Model.Events.TipoFuenteEvento tipo) => MapTipoFuenteSourceType.ToDictionary(t => t.Item1, t => t.Item2)[tipo];

        private static Tuple<AoComponents.Model.Calidad, Gate.AudioQuality>[] MapCalidadAudioQuality =
        {
            Tuple.Create(AoComponents.Model.Calidad.Alta, Gate.AudioQuality.High),
            Tuple.Create(AoComponents.Model.Calidad.Media, Gate.AudioQuality.Medium),
            Tuple.Create(AoComponents.Model.Calidad.Baja, Gate.AudioQuality.Low)
        };

        /// <summary>
        /// Each of the three qualities maps one-to-one, so converting back and forth returns the
        /// starting value.
        /// </summary>
        private AoComponents.Model.Calidad ToCalidad(Gate.AudioQuality quality) => MapCalidadAudioQuality.ToDictionary(t => t.Item2, t => t.Item1)[quality];
        private Gate.AudioQuality ToAudioQuality(AoComponents.Model.Calidad calidad) => MapCalidadAudioQuality.ToDictionary(t => t.Item1, t => t.Item2)[calidad];
    }
}
