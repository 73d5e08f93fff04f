/*
 * Fluent builder that fills one ProgramacionAcciones with start time, name, date range, weekdays
 * and actions. Each action method merges the player into an existing action of the same kind when
 * one matches: by emitter MAC, by channel Id, by volume value, or the single silence action.
 * Otherwise it creates that action with unknown placeholder devices holding only a MAC. Create
 * returns the same model object, so calls made after it still change what the caller holds.
 */
using System;
using System.Linq;
using AoComponents.Model.Programaciones;

namespace AoComponents.Model.Builders {
    public class ProgramacionAccionesBuilder {
        /// <summary>
        /// One model per builder; every method mutates it and Create hands out this very instance.
        /// </summary>
        readonly ProgramacionAcciones _model = new ProgramacionAcciones();

        public ProgramacionAccionesBuilder ConCambioCanalEmisor(string emitterMac, string playerMac) {
            // Players are unknown devices with a placeholder name; only the MAC identifies them.
            var playerDevice = Dispositivo.CrearDesconocido("noname", playerMac);

            // Grouping by emitter MAC: two calls with emitter A and players P1 and P2 give one
            // action whose device list holds P1 and P2, while a second emitter adds a second
            // action.
            var accion = _model.Acciones.OfType<AccionReproducirEmisor>()
                .FirstOrDefault(a => a.Emisor.MAC == emitterMac);

            if (accion != null) {
                accion.Dispositivos.Add(playerDevice);
            } else {
                accion = new AccionReproducirEmisor();
                accion.Emisor = Dispositivo.CrearDesconocido("noname-emisor", emitterMac);
                accion.Dispositivos.Add(playerDevice);
                _model.Acciones.Add(accion);
            }
            return this;
        }

        public ProgramacionAccionesBuilder ConCambioCanalLocal(Guid localChanelId, string playerMac) {
            var playerDevice = Dispositivo.CrearDesconocido("noname", playerMac);

            // Channel actions are matched by the channel's Id, so players for the same channel
            // share one action.
            var accion = _model.Acciones.OfType<AccionCambioCanal>()
                .FirstOrDefault(a => a.Canal.Id == localChanelId);

            if (accion != null) {
                accion.Dispositivos.Add(playerDevice);
            } else {
                accion = new AccionCambioCanal();
                accion.Canal = Canal.MusicaFondoDesconocido(localChanelId);
                accion.Dispositivos.Add(playerDevice);
                _model.Acciones.Add(accion);
            }
            return this;
        }

        public ProgramacionAccionesBuilder ConCambioVolumenDispositivo(int volume, string playerMac) {
            var playerDevice = Dispositivo.CrearDesconocido("noname", playerMac);

            // Matching uses Valor only and Modo is never set, so volumes 30 and 30 share one
            // action while 30 and 40 give two.
            var accion = _model.Acciones.OfType<AccionCambioVolumen>()
                .FirstOrDefault(a => a.Valor == volume);

            if (accion != null) {
                accion.Dispositivos.Add(playerDevice);
            } else {
                accion = new AccionCambioVolumen();
                accion.Valor = volume;
                accion.Dispositivos.Add(playerDevice);
                _model.Acciones.Add(accion);
            }
            return this;
        }

        public ProgramacionAccionesBuilder ConInicio(TimeSpan timeOfDay) {
            _model.Inicio = timeOfDay;
            return this;
        }

        public ProgramacionAccionesBuilder ConNombre(string nombre) {
            _model.Descripcion = nombre;
            return this;
        }

        public ProgramacionAccionesBuilder ConRangoFechas(DateTime from, DateTime to) {
            _model.HayFechasLimite = true;
            // The bounds are ordered whatever the argument order: a from later than to is swapped,
            // so FechaInicio is always the earlier value.
            _model.FechaInicio = from < to ? from : to;
            _model.FechaFin = to > from ? to : from;
            return this;
        }

        public ProgramacionAccionesBuilder ConSilenciarCanalDispositivo(string playerMac) {
            var playerDevice = Dispositivo.CrearDesconocido("noname", playerMac);

            // There is no key for silencing, so every player is added to the first and only
            // silence action.
            var accion = _model.Acciones.OfType<AccionSilenciarCanal>()
                .FirstOrDefault();
            if (accion != null) {
                accion.Dispositivos.Add(playerDevice);
            } else {
                accion = new AccionSilenciarCanal();
                accion.Dispositivos.Add(playerDevice);
                _model.Acciones.Add(accion);
            }
            return this;
        }

        public ProgramacionAcciones Create() {
            return _model;
        }

        public ProgramacionAccionesBuilder ParaDias(params DayOfWeek[] dias) {
            // The array is stored as passed: calling with no days leaves an empty array, and a
            // caller's own array stays shared with the model.
            _model.DiasSemana = dias;
            return this;
        }

        public ProgramacionAccionesBuilder SinRangoFechas() {
            _model.HayFechasLimite = false;
            // Without limits the range spans every representable DateTime instead of leaving
            // earlier bounds in place.
            _model.FechaFin = DateTime.MaxValue;
            _model.FechaInicio = DateTime.MinValue;
            return this;
        }

        public ProgramacionAccionesBuilder TodosDias() {
            _model.DiasSemana = new DayOfWeek[] {
                DayOfWeek.Monday,
                DayOfWeek.Tuesday,
                DayOfWeek.Wednesday,
                DayOfWeek.Thursday,
                DayOfWeek.Friday,
                DayOfWeek.Saturday,
                DayOfWeek.Sunday,
            };
            return this;
        }
    }
}
