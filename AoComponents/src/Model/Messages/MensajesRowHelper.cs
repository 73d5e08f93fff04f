/*
 * Translates scheduled messages between MensajeProgramado and typed Mensajes rows.
 * CreateNewFromModel and Update both write through MergeChangesToRow. ConvertToModel reads the
 * same columns back and rebuilds devices from DispositivosMensaje rows and their RelesMensajes
 * rows for this message. Times of day are stored as DateTime values and quality as an AudioQuality
 * integer, and each encoding has a matching decoding.
 */
using AoComponents.Model.Devices;
using ZenteTo;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Model.Messages
{
    public static class MensajesRowHelper
    {
        /// <summary>
        /// The new row is not yet added to the Mensajes table, and ID must parse as a GUID.
        /// </summary>
        public static ZenteToSet.MensajesRow CreateNewFromModel(MensajeProgramado mensaje, ZenteToSet dataSet)
        {
            var row = dataSet.Mensajes.NewMensajesRow();
            row.UID = Guid.Parse(mensaje.ID);
            MergeChangesToRow(mensaje, row);
            return row;
        }

        public static MensajeProgramado ConvertToModel(ZenteToSet.MensajesRow row)
        {
            var mensajeProgramado = new MensajeProgramado
            {
                ID = row.UID.ToString(),
                Activado = row.Activado,
                Nombre = row.Nombre,
                AudioCierre = row.AudioCierre,
                AudioPrevio = row.AudioPrevio,
                Audio = row.Path,
                Calidad = ConvertToCalidadModel(row.Calidad),
                Dias = DiasSemanaHelper.FromStorableString(row.DiasSemana),
                EsLimitadoEnFechas = row.EsLimitadoFecha,
                FechaInicio = row.FechaInicio,
                FechaFin = row.FechaFin,
                EsCiclo = row.EsCiclo,
                Inicio = row.Inicio.TimeOfDay,
                FinPeriodo = row.FinPeriodo.TimeOfDay,
                IntervaloPeriodo = TimeSpan.FromSeconds(row.SegundosPeriodo)
            };

            mensajeProgramado.VolumenEspecial = row.TieneVolumenGeneral ? row.ValorVolumenGeneral : 0;
            mensajeProgramado.Dispositivos = GetDispositivosParaMensajeFromRow(row).ToArray();
            // A stored limit of 0 means no limit and becomes null. Writing stores null as 0, so
            // the two round-trip, e.g. 120 s stays 120 s.
            mensajeProgramado.DuracionLimite = row.LimiteDuracion == 0 ? new TimeSpan?() : new TimeSpan?(TimeSpan.FromSeconds(row.LimiteDuracion));
            return mensajeProgramado;
        }

        public static void Update(ZenteToSet.MensajesRow row, MensajeProgramado mensaje)
        {
            row.BeginEdit();
            MergeChangesToRow(mensaje, row);
            row.EndEdit();
        }

        private static void MergeChangesToRow(MensajeProgramado mensaje, ZenteToSet.MensajesRow row)
        {
            row.Activado = mensaje.Activado;
            row.Nombre = mensaje.Nombre;
            row.AudioCierre = mensaje.AudioCierre;
            row.AudioPrevio = mensaje.AudioPrevio;
            row.Path = mensaje.Audio;
            row.Calidad = ConvertToCalidadInt(mensaje.Calidad);
            row.DiasSemana = ConvertToDiasString(mensaje.Dias);
            row.EsLimitadoFecha = mensaje.EsLimitadoEnFechas;
            row.FechaInicio = mensaje.FechaInicio;
            row.FechaFin = mensaje.FechaFin;
            row.EsCiclo = mensaje.EsCiclo;
            row.Inicio = DateTimeFromTimeOfDay(mensaje.Inicio);
            row.FinPeriodo = DateTimeFromTimeOfDay(mensaje.FinPeriodo);
            // Rounded to whole seconds by Convert.ToInt32.
            row.SegundosPeriodo = Convert.ToInt32(mensaje.IntervaloPeriodo.TotalSeconds);
            // The flag is set only for a positive volume, and the value is stored as given.
            row.TieneVolumenGeneral = mensaje.VolumenEspecial > 0;
            row.ValorVolumenGeneral = mensaje.VolumenEspecial;
            row.LimiteDuracion = Convert.ToInt32(mensaje.DuracionLimite.GetValueOrDefault().TotalSeconds);
        }

        /// <summary>
        /// Pins the time of day to today's date; reading keeps only TimeOfDay. A span of a day or
        /// more rolls into the next date, e.g. 25:00 reads back as 01:00.
        /// </summary>
        private static DateTime DateTimeFromTimeOfDay(TimeSpan time)
        {
            return DateTime.Now.Date.Add(time);
        }

        /// <summary>
        /// Orders days by enum value and joins their character codes, so input order does not
        /// matter; an empty array gives an empty string.
        /// </summary>
        private static string ConvertToDiasString(DiasSemana[] dias)
        {
            var diasString = from d in dias
                             orderby Convert.ToInt32(d)
                             select(DiasSemanaHelper.DiasCharCodes[d]);

            return string.Join("", diasString);
        }

        /// <summary>
        /// Same mapping as in EventosRowHelper, so events and messages store quality with identical
        /// integers.
        /// </summary>
        private static readonly Dictionary<Calidad, AudioQuality> CalidadLookup = new Dictionary<Calidad, AudioQuality>
        {
            { Calidad.Alta, AudioQuality.High },
            { Calidad.Media, AudioQuality.Normal },
            { Calidad.Baja, AudioQuality.Low }
        };


        private static int ConvertToCalidadInt(Calidad calidad)
        {
            return Convert.ToInt32(CalidadLookup[calidad]);
        }

        private static Calidad ConvertToCalidadModel(int calidad)
        {
            // Builds the inverse map on each call; Single throws when the stored integer matches
            // no quality.
            return CalidadLookup.ToLookup(dic => Convert.ToInt32(dic.Value), dic => dic.Key).Single(t => t.Key == calidad).Single();
        }

        /// <summary>
        /// Yields one device per DispositivosMensaje row, in row order, so a device linked twice
        /// appears twice. Its relays are only its RelesMensajes rows whose IDMensaje equals this
        /// message's ID.
        /// </summary>
        private static IEnumerable<DeviceWithActions> GetDispositivosParaMensajeFromRow(ZenteToSet.MensajesRow row)
        {
            var dispositivoRows = from dmr in row.GetDispositivosMensajeRows()
                                select dmr.DispositivosRow;

            foreach(var dispositivoRow in dispositivoRows)
            {
                var relaysForDevice = from releRow in dispositivoRow.GetRelesMensajesRows()
                                      where releRow.IDMensaje == row.ID
                                      select releRow.NombreRele;

                yield return AoComponents.Model.Devices.DeviceWithActionsBuilder
                    .ForDevice(dispositivoRow.MAC, dispositivoRow.Nombre)
                    .WithRelays(relaysForDevice, true)
                    .Create();
            }
        }
    }
}
