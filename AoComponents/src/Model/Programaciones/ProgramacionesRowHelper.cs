/*
 * Converts a typed data-set schedule row, with its related child rows, into a ProgramacionAcciones
 * model. ConvertToModel fills in the start time, description, weekdays, date range and enabled
 * flag, then draws each kind of action from its own converter and appends it to Acciones. Each
 * converter walks one kind of action row and, for each one, follows its link rows to their device
 * rows to fill the Dispositivos list. Every member is static and nothing is stored between calls,
 * so calls are independent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static ZenteTo.ZenteToSet;

namespace AoComponents.Model.Programaciones {

    public class ProgramacionesRowHelper {

        /// <summary>
        /// Turns a data-set schedule row and its child action rows into the model. Actions are
        /// appended grouped by type: channel changes, volume changes, source playback, then mutes.
        /// </summary>
        public static ProgramacionAcciones ConvertToModel(ProgramacionesRow row) {
            // Inicio is read as seconds after midnight, so 3600 becomes 01:00:00. A missing date
            // falls back to the current time, and HayFechasLimite is true only when both dates are
            // present. For example, a row with only FechaFin set gets FechaInicio = now and
            // HayFechasLimite = false.
            var programacionProgramacionModelo = new ProgramacionAcciones(row.Uid) {
                Inicio = new TimeSpan(0, 0, row.Inicio),
                Descripcion = row.Descripcion,
                DiasSemana = ConvertDiasSemanaToArray(row.DiasSemana),
                FechaInicio = (row.IsFechaInicioNull()) ? DateTime.Now : row.FechaInicio,
                FechaFin = (row.IsFechaFinNull()) ? DateTime.Now : row.FechaFin,
                HayFechasLimite = (!row.IsFechaFinNull() && !row.IsFechaInicioNull()),
                Activado = row.Activado
            };

            // Enumerating here is what runs the lazy converter, so each child row is read at this
            // point and added in row order.
            foreach (var accionCambioCanal in ConvertAccionesCambioCanal(row.GetAccionesCambioCanalRows())) {
                programacionProgramacionModelo.Acciones.Add(accionCambioCanal);
            }

            foreach (var accionCambioVolumen in ConvertAccionesCambioVolumen(row.GetAccionesCambioVolumenRows())) {
                programacionProgramacionModelo.Acciones.Add(accionCambioVolumen);
            }

            foreach (var accionReproducirEmisor in ConvertAccionesReproducirEmisor(row.GetAccionesCambioEmisorRows())) {
                programacionProgramacionModelo.Acciones.Add(accionReproducirEmisor);
            }

            foreach (var accionSilenciarCanal in ConvertAccionesSilenciarCanal(row.GetAccionesSilenciarCanalRows())) {
                programacionProgramacionModelo.Acciones.Add(accionSilenciarCanal);
            }

            return programacionProgramacionModelo;
        }

        /// <summary>
        /// Each weekday is one letter: l, m, x, j, v, s, d, Monday to Sunday. Order and repeats in
        /// the string do not matter, the result always runs Monday first, and an empty string gives
        /// no days.
        /// </summary>
        static DayOfWeek[] ConvertDiasSemanaToArray(string p) {
            var accionesProgramacionDias = new List<DayOfWeek>();

            // The letter match is case-sensitive, so "L" is not recognised as Monday. For example,
            // "vlx" gives Monday, Wednesday, Friday, in that order.
            if (p.Contains('l')) {
                accionesProgramacionDias.Add(DayOfWeek.Monday);
            }

            if (p.Contains('m')) {
                accionesProgramacionDias.Add(DayOfWeek.Tuesday);
            }

            if (p.Contains('x')) {
                accionesProgramacionDias.Add(DayOfWeek.Wednesday);
            }

            if (p.Contains('j')) {
                accionesProgramacionDias.Add(DayOfWeek.Thursday);
            }

            if (p.Contains('v')) {
                accionesProgramacionDias.Add(DayOfWeek.Friday);
            }

            if (p.Contains('s')) {
                accionesProgramacionDias.Add(DayOfWeek.Saturday);
            }

            if (p.Contains('d')) {
                accionesProgramacionDias.Add(DayOfWeek.Sunday);
            }

            return accionesProgramacionDias.ToArray();
        }

        /// <summary>
        /// These converters are lazy iterators, so the rows are read only while ConvertToModel
        /// enumerates them.
        /// </summary>
        static IEnumerable<AccionCambioCanal> ConvertAccionesCambioCanal(IEnumerable<AccionesCambioCanalRow> rows) {
            foreach (var accionCambioCanalRow in rows) {
                // The channel comes from the action row's parent channel row.
                var accionCambioCanal = new AccionCambioCanal() {
                    Canal = Canal.FromCanalPermanenteRow(accionCambioCanalRow.CanalesRow)

                };

                // Each link row resolves to its parent device row, so the devices keep the order
                // of the link rows.
                foreach (var dispositivosAccionCambioCanalRow in accionCambioCanalRow.GetDispositivosAccionesCambioCanalRows()) {
                    accionCambioCanal.Dispositivos.Add(Dispositivo.FromDispositivosRow(dispositivosAccionCambioCanalRow.DispositivosRow));
                }

                yield return accionCambioCanal;
            }
        }

        static IEnumerable<AccionCambioVolumen> ConvertAccionesCambioVolumen(IEnumerable<AccionesCambioVolumenRow> rows) {
            foreach (var accionCambioVolumenRow in rows) {
                // The stored Modo number is cast straight to ModoCambioVolumen, and Valor is
                // copied over as it is.
                var accionCambioVolumen = new AccionCambioVolumen() {
                    Modo = (ModoCambioVolumen)accionCambioVolumenRow.Modo,
                    Valor = accionCambioVolumenRow.Valor
                };

                foreach (var dispositivo in accionCambioVolumenRow.GetDispositivosAccionesCambioVolumenRows()) {
                    accionCambioVolumen.Dispositivos.Add(Dispositivo.FromDispositivosRow(dispositivo.DispositivosRow));
                }

                yield return accionCambioVolumen;
            }
        }

        static IEnumerable<AccionReproducirEmisor> ConvertAccionesReproducirEmisor(IEnumerable<AccionesCambioEmisorRow> rows) {
            foreach (var accionCambioEmisorRow in rows) {
                // The source device comes from the action row's own device reference and is
                // separate from the Dispositivos list, which is filled from the link rows below.
                var accionReproducirEmisor = new AccionReproducirEmisor() {
                    Emisor = Dispositivo.FromDispositivosRow(accionCambioEmisorRow.DispositivosRow)
                };

                foreach (var dispositivo in accionCambioEmisorRow.GetDispositivosAccionesCambioEmisorRows()) {
                    accionReproducirEmisor.Dispositivos.Add(Dispositivo.FromDispositivosRow(dispositivo.DispositivosRow));
                }

                yield return accionReproducirEmisor;
            }
        }

        static IEnumerable<AccionSilenciarCanal> ConvertAccionesSilenciarCanal(IEnumerable<AccionesSilenciarCanalRow> rows) {
            foreach (var accionSilenciarCanalRow in rows) {
                // A mute action has no field of its own beyond its device list.
                var accionSilenciarCanal = new AccionSilenciarCanal();

                foreach (var dispositivosAccionSilenciarCanalRow in accionSilenciarCanalRow.GetDispositivosAccionesSilenciarCanalRows()) {
                    accionSilenciarCanal.Dispositivos.Add(Dispositivo.FromDispositivosRow(dispositivosAccionSilenciarCanalRow.DispositivosRow));
                }

                yield return accionSilenciarCanal;
            }
        }
    }
}
