/*
 * Tracks each occurrence from start to end and logs it once it ends. SucesoIniciado opens a record
 * keyed by UID with each listed device's initial state. SucesoAceptado updates one device's state
 * in that record. SucesoTerminado removes the record and sends a SucesoFinito with the final
 * states to every appender. One-off occurrences skip the record and go straight out. Tracking runs
 * regardless of Activado and Suspendido; those two only gate the output, and each access to the
 * shared record dictionary and appender list is locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP;

namespace AoComponents.Logging
{
    /// <summary>
    /// Turns the occurrences of an ISucesosService into log entries for its appenders: a finished
    /// message, event or VoIP session with the state of each device, and one-off occurrences.
    /// </summary>
    public class UserLogger
    {
        private readonly List<ILogAppender> _appenders = new List<ILogAppender>();
        /// <summary>
        /// In-progress occurrences by UID. Entries are added on start and removed only when the
        /// matching end arrives.
        /// </summary>
        private readonly Dictionary<Guid, SucesoEnCurso> _enCurso = new Dictionary<Guid, SucesoEnCurso>();

        public UserLogger(ISucesosService sucesos)
        {
            sucesos.SucesoIniciado += Sucesos_SucesoIniciado;
            sucesos.SucesoAceptado += Sucesos_SucesoAceptado;
            sucesos.SucesoTerminado += Sucesos_SucesoTerminado;
            sucesos.SucesoPuntual += Sucesos_SucesoPuntual;
        }

        public bool Activado { get; set; }

        /// <summary>
        /// Nothing is logged while suspended, even when Activado.
        /// </summary>
        public bool Suspendido { get; set; }

        public void AddLogAppender(ILogAppender appender)
        {
            lock (_appenders)
                _appenders.Add(appender);
        }

        private bool Registrando => Activado && !Suspendido;

        private void Sucesos_SucesoIniciado(object sender, SucesoIniciadoEventArgs e)
        {
            var suceso = new SucesoEnCurso { Nombre = e.Nombre, Inicio = DateTime.Now };
            // Devices are keyed by MAC and the last Poner wins. A device listed both as accepted
            // and as disconnected ends up Desconectado, because the disconnected list is applied
            // last. Accepted devices stay NoReproducido until their acceptance event arrives.
            e.DispositivosAceptados.ForEach(d => suceso.Poner(d, EstadoDispositivo.NoReproducido));
            e.DispositivosError.ForEach(d => suceso.Poner(d, EstadoDispositivo.NoReproducido));
            e.DispositivoDesconectados.ForEach(d => suceso.Poner(d, EstadoDispositivo.Desconectado));
            // A repeated UID replaces the earlier record without logging it.
            lock (_enCurso)
                _enCurso[e.UID] = suceso;
        }

        /// <summary>
        /// A device that accepts but can't play now is busy; it plays once it accepts again.
        /// </summary>
        private void Sucesos_SucesoAceptado(object sender, SucesoAceptadoEventArgs e)
        {
            lock (_enCurso)
            {
                // Acceptances for an unknown or already ended UID are dropped.
                if (_enCurso.TryGetValue(e.UID, out var suceso))
                    suceso.Poner(e.Dispositivo, e.ReproduciendoAhora ? EstadoDispositivo.Reproducido : EstadoDispositivo.Ocupado);
            }
        }

        private void Sucesos_SucesoTerminado(object sender, SucesoTerminadoEventArgs e)
        {
            SucesoEnCurso enCurso;
            lock (_enCurso)
            {
                // Removing under the lock means a second end event for the same UID finds nothing
                // and logs nothing.
                if (!_enCurso.TryGetValue(e.UID, out enCurso))
                    return;
                _enCurso.Remove(e.UID);
            }

            var suceso = new SucesoFinito(e.UID, enCurso.Nombre, e.Tipo, enCurso.Inicio, DateTime.Now, e.Cancelado);
            // Example: cancelled with devices Reproducido, Ocupado and Desconectado, the log shows
            // Interrumpido, Ocupado, Desconectado. Without cancellation the states go out
            // unchanged.
            foreach (var dispositivo in enCurso.Dispositivos.Values)
            {
                // A cancellation cuts short what was playing.
                var final = e.Cancelado && dispositivo.Estado == EstadoDispositivo.Reproducido ? EstadoDispositivo.Interrumpido : dispositivo.Estado;
                suceso.Dispositivos.Add(new DispositivoSuceso(dispositivo.MAC, dispositivo.Nombre, final));
            }

            // Registrando is read only at the end, so its value then decides whether the whole
            // occurrence is logged, even if it started while logging was off.
            if (Registrando)
                Appenders.ForEach(a => a.AppendLog(suceso));
        }

        private void Sucesos_SucesoPuntual(object sender, SucesoPuntualEventArgs e)
        {
            if (Registrando)
            {
                var suceso = new SucesoPuntual(e.Tipo, e.Dispositivo, e.Canal, e.Data);
                Appenders.ForEach(a => a.AppendLog(suceso));
            }
        }

        /// <summary>
        /// The appenders are copied under the lock and called outside it. An appender added during
        /// output is not part of the current pass, and a slow appender does not hold up
        /// AddLogAppender.
        /// </summary>
        private List<ILogAppender> Appenders
        {
            get
            {
                lock (_appenders)
                    return _appenders.ToList();
            }
        }

        private class SucesoEnCurso
        {
            public string Nombre;
            public DateTime Inicio;
            public readonly Dictionary<string, DispositivoSuceso> Dispositivos = new Dictionary<string, DispositivoSuceso>();

            /// <summary>
            /// Stores the device's MAC and name as they are at this call; a later call for the same
            /// MAC overwrites the entry.
            /// </summary>
            public void Poner(IDevice dispositivo, EstadoDispositivo estado)
                => Dispositivos[dispositivo.MAC] = new DispositivoSuceso(dispositivo.MAC, dispositivo.Name, estado);
        }
    }
}
