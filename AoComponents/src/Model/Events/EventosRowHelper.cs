/*
 * Translates events between the Evento model and typed ZenteToSet rows. ConvertToModel decodes
 * source type, trigger type, quality and volume from row columns, and gathers linked devices from
 * DispositivosEventos and RelesEventos rows. CreateNewRowFromModel and Update both write through
 * MergeChangesToRow, so the encodings in the two directions must stay mirror images.
 */
using AoComponents.Model.Devices;
using AoComponents.Model.IO;
using ZenteTo;
using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace AoComponents.Model.Events
{
    public static class EventosRowHelper
    {
        private static readonly Dictionary<Calidad, AudioQuality> CalidadLookup = new Dictionary<Calidad, AudioQuality>
        {
            { Calidad.Alta, AudioQuality.High },
            { Calidad.Media, AudioQuality.Normal },
            { Calidad.Baja, AudioQuality.Low }
        };

        public static Evento ConvertToModel(ZenteToSet.EventosRow row, ZenteToSet dataSet)
        {
            var tipoFuente = ConvertIntToTipoFuente(row.TipoFuente, row.Pista);
            // Pista holds either the audio path or the emitter MAC, depending on the decoded
            // source type; for Nada both fields stay empty. Volume is 0 whenever the row's flag is
            // off.
            var evento = new Evento
            {
                ID = row.UID.ToString(),
                Nombre = row.Nombre,
                Activo = row.Activo,
                TipoFuente = tipoFuente,
                Archivo = tipoFuente == TipoFuenteEvento.ArchivoAudio ? row.Pista : "",
                MacEmisor = tipoFuente == TipoFuenteEvento.Emisor ? row.Pista : "",
                Calidad = ConvertToCalidadModel(row.Calidad),                
                Disparo = ConvertRowToDisparo(row),
                VolumenGeneral = (row.TieneVolumenGeneral) ? row.ValorVolumenGeneral : 0,
                Dispositivos = GetDispositivosParaEventoFromRow(row).ToArray()
            };

            return evento;
        }

        /// <summary>
        /// The returned row is not yet added to the Eventos table, so the caller must add it. ID
        /// must parse as a GUID, and Descripcion is set here because merging never touches it.
        /// </summary>
        public static ZenteToSet.EventosRow CreateNewRowFromModel(Evento evento, ZenteToSet dataset)
        {
            var row = dataset.Eventos.NewEventosRow();
            row.UID = Guid.Parse(evento.ID);
            row.Descripcion = string.Empty;

            MergeChangesToRow(row, evento);
            return row;
        }

        public static void Update(ZenteToSet.EventosRow row, Evento model)
        {
            row.BeginEdit();

            MergeChangesToRow(row, model);

            row.EndEdit();
        }

        private static void MergeChangesToRow(ZenteToSet.EventosRow row, Evento model)
        {
            row.Nombre = model.Nombre;
            row.Activo = model.Activo;
            row.TipoFuente = ConvertTipoFuenteToInt(model.TipoFuente);
            // Prefixing an empty string turns a null path or MAC into an empty one. For Nada the
            // MAC is written, and when it is empty the row reads back as Nada.
            row.Pista = "" + (model.TipoFuente == TipoFuenteEvento.ArchivoAudio ? model.Archivo : model.MacEmisor);
            row.Calidad = ConvertToCalidadInt(model.Calidad);
            // Together with EsDuracionAudio this encodes the trigger: Nivel is false/false,
            // PulsoDuracionAudio true/true and PulsoDuracionTiempo true/false.
            row.EsPulso = model.Disparo.Tipo != TipoDisparoEvento.Nivel;
            row.EsDuracionAudio = model.Disparo.Tipo == TipoDisparoEvento.PulsoDuracionAudio;
            // Only timed pulses keep a duration, in whole seconds; Convert.ToInt32 rounds half to
            // even, so 2.5 s is stored as 2 and 3.5 s as 4.
            row.Duracion = model.Disparo.Tipo == TipoDisparoEvento.PulsoDuracionTiempo ? Convert.ToInt32(model.Disparo.Duracion.TotalSeconds) : 0;
            row.TieneVolumenGeneral = model.VolumenGeneral > 0;
            // Clamped to 0..100, so 150 is stored as 100; a zero or negative volume clears the
            // flag and stores 0.
            row.ValorVolumenGeneral = Math.Max(0, Math.Min(100, model.VolumenGeneral));
            // FindByMAC yields null when no device has that MAC; reading back then gives an empty
            // trigger MAC.
            row.DispositivosRow = (row.Table.DataSet as ZenteToSet).Dispositivos.FindByMAC(model.Disparo.MacDispositivo);
            row.Sensor = ExtractSensorIndex(model.Disparo.Sensor);
            row.NombreSensor = model.Disparo.Sensor;
        }

        private static int ExtractSensorIndex(string sensorName)
        {
            // Takes the text after the last '/' as the index, e.g. "a/b/3" gives 3; a non-numeric
            // tail throws FormatException.
            return Convert.ToInt32(sensorName.Split('/').Last());
        }

        private static DisparoEvento ConvertRowToDisparo(ZenteToSet.EventosRow row)
        {
            var tipoDisparo = ExtractTipoDisparoFromRow(row);

            return new DisparoEvento
            {
                MacDispositivo = row.DispositivosRow != null ? row.DispositivosRow.MAC : "",
                Sensor = row.NombreSensor,
                Duracion = tipoDisparo == TipoDisparoEvento.PulsoDuracionTiempo ? TimeSpan.FromSeconds(row.Duracion) : TimeSpan.Zero,
                Tipo = tipoDisparo,
            };
        }

        private static TipoDisparoEvento ExtractTipoDisparoFromRow(ZenteToSet.EventosRow row)
        {
            if (!row.EsPulso)
            {
                return TipoDisparoEvento.Nivel;
            }

            if(row.EsDuracionAudio)
            {
                return TipoDisparoEvento.PulsoDuracionAudio;
            }

            return TipoDisparoEvento.PulsoDuracionTiempo;
        }

        private static int ConvertToCalidadInt(Calidad calidad)
        {
            return Convert.ToInt32(CalidadLookup[calidad]);
        }

        private static Calidad ConvertToCalidadModel(int calidad)
        {
            // Inverts CalidadLookup on every call; Single throws if the stored integer matches no
            // quality.
            return CalidadLookup.ToLookup(dic => Convert.ToInt32(dic.Value), dic => dic.Key).Single(t => t.Key == calidad).Single();
        }

        /// <summary>
        /// Only the emitter code gives Emisor. An audio-file code with an empty path gives Nada,
        /// and any other value falls back to ArchivoAudio.
        /// </summary>
        private static TipoFuenteEvento ConvertIntToTipoFuente(int tipoFuente, string pista)
        {
            if (tipoFuente == (int)EventSourceType.Emitter)
            {
                return TipoFuenteEvento.Emisor;
            }

            if(tipoFuente == (int)EventSourceType.AudioFile && string.IsNullOrEmpty(pista))
            {
                return TipoFuenteEvento.Nada;
            }

            return TipoFuenteEvento.ArchivoAudio;
        }

        /// <summary>
        /// Nada has no code of its own and is written as an audio-file source; the empty path marks
        /// it on reading.
        /// </summary>
        private static int ConvertTipoFuenteToInt(TipoFuenteEvento tipoFuente)
        {
            if(tipoFuente == TipoFuenteEvento.Emisor)
            {
                return (int)EventSourceType.Emitter;
            }

            return (int)EventSourceType.AudioFile;
        }

        public static IEnumerable<DeviceWithActions> GetDispositivosParaEventoFromRow(ZenteToSet.EventosRow row)
        {
            var relaysRows = from r in row.GetRelesEventosRows()
                             select r.DispositivosRow;

            var dispositivos = from r in row.GetDispositivosEventosRows()
                               select r.DispositivosRow;

            // Audio-linked devices come first, then relay-only ones. Distinct compares DataRow
            // references, so a device with both kinds of link appears once.
            var allDispositivosRows = dispositivos.Concat(relaysRows).Distinct();

            foreach (var dispositivoRow in allDispositivosRows)
            {
                var usaAudio = from r in row.GetDispositivosEventosRows()
                               where r.DispositivosRow == dispositivoRow
                               select r;

                var relay = from a in row.GetRelesEventosRows()
                            where a.DispositivosRow == dispositivoRow
                            select RelayHelper.FromName(a.NombreRele, true);

                // E.g. device A with an audio link and two relay rows, plus device B with one
                // relay row, yield A with audio and two relays, and B without audio and with one
                // relay.
                yield return DeviceWithActionsBuilder.ForDevice(dispositivoRow.MAC, dispositivoRow.Nombre)
                    .UseAudio(usaAudio.Count() > 0)
                    .WithRelays(relay, true)
                    .Create();
            }
        }
    }
}
