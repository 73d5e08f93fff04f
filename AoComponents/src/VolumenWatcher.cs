/*
 * Reports volume changes per device only after they settle. Registrar keeps the last volume per
 * MAC, and a different volume for a known MAC arms a countdown of TIMEOUT seconds that each
 * further change restarts. A one-second timer counts every pending entry down and, at zero, raises
 * CambioVolumen with the volume stored at that moment, posted to the SynchronizationContext
 * captured in the constructor. Borrar removes both the stored volume and any pending report. Both
 * lists are guarded by their own locks, always taken in the order device list, then control list.
 */
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Threading;

namespace AoComponents
{
    class VolumenWatcher
    {
        private class DispositivoData
        {
            public IDevice Dispositivo;
            public int Volumen;
        }

        private class VolumenControl
        {
            public DispositivoData DispositivoData;
            /// <summary>
            /// Seconds left before the report; it is reset to TIMEOUT on every further change.
            /// </summary>
            public int SegundosQuedan;

        }

        public delegate void CambioVolumenEventHandler(object sender, CambioVolumenEventArgs e);
        public event CambioVolumenEventHandler CambioVolumen;

        public class CambioVolumenEventArgs : EventArgs
        {
            public IDevice Dispositivo;
            public int Volumen;
        }

        private List<DispositivoData> _dispositivosVolumen;
        private List<VolumenControl> _controlVolumenes;

        private System.Timers.Timer _timer;
        private const int TIMEOUT = 3;    // Segundos
        private SynchronizationContext _contexto;

        public VolumenWatcher()
        {
            _dispositivosVolumen = new List<DispositivoData>();
            _controlVolumenes = new List<VolumenControl>();
            // Events are posted to whatever context is current when the watcher is built.
            _contexto = SynchronizationContext.Current;

            _timer = new System.Timers.Timer(1000);
            _timer.AutoReset = true;
            _timer.Elapsed += _timer_Elapsed;
            _timer.Start();
        }

        /// <summary>
        /// Returns true when the MAC was already known. E.g. registering 40 stores it and returns
        /// false; then 55 updates it, arms the countdown and returns true; another 55 changes
        /// nothing.
        /// </summary>
        public bool Registrar(IDevice dispositivo, int volumen)
        {
            var existia = false;

            // OnVolumenCambio takes the control lock inside this one, which keeps the same lock
            // order as Borrar; the timer takes only the control lock.
            lock (_dispositivosVolumen)
            {
                for(int i = 0; i < _dispositivosVolumen.Count; i++)
                {
                    if (_dispositivosVolumen[i].Dispositivo.MAC == dispositivo.MAC)
                    {
                        existia = true;
                        if (_dispositivosVolumen[i].Volumen != volumen)
                        {
                            _dispositivosVolumen[i].Volumen = volumen;
                            OnVolumenCambio(_dispositivosVolumen[i]);
                        }
                    }
                }

                if (!existia)
                {
                    var dato = new DispositivoData();
                    dato.Dispositivo = dispositivo;
                    dato.Volumen = volumen;

                    _dispositivosVolumen.Add(dato);
                }
            }

            return existia;
        }

        public bool Borrar(IDevice dispositivo)
        {
            lock (_dispositivosVolumen)
            {
                lock (_controlVolumenes)
                {
                    int borrado = _dispositivosVolumen.RemoveAll(data => data.Dispositivo.MAC == dispositivo.MAC);
                    _controlVolumenes.RemoveAll(vc => vc.DispositivoData.Dispositivo.MAC == dispositivo.MAC);

                    return borrado > 0;
                }
            }
        }

        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_controlVolumenes)
            {
                // The list is walked backwards so that RemoveAt does not skip the next entry.
                for (int i = _controlVolumenes.Count - 1; i >= 0; i--)
                {
                    _controlVolumenes[i].SegundosQuedan--;
                    // Armed at 3 between ticks, the count reads 2, 1, 0 on the next three ticks,
                    // so a report comes between two and three seconds after the last change.
                    if (_controlVolumenes[i].SegundosQuedan == 0)
                    {
                        var eventoArgs = new CambioVolumenEventArgs();
                        eventoArgs.Dispositivo = _controlVolumenes[i].DispositivoData.Dispositivo;
                        // The volume is read when the report fires, so a burst of changes yields
                        // only the latest value.
                        eventoArgs.Volumen = _controlVolumenes[i].DispositivoData.Volumen;

                        OnDispositivoCambioVolumen(eventoArgs);

                        _controlVolumenes.RemoveAt(i);
                    }
                }
            }
        }

        private void OnVolumenCambio(DispositivoData dispositivoData)
        {
            lock (_controlVolumenes)
            {                
                // Matching is by reference to the device entry, so each device has at most one
                // pending report.
                var volumenControl = _controlVolumenes.Find(vc => dispositivoData == vc.DispositivoData);
                if (volumenControl == null)
                {
                    volumenControl = new VolumenControl();
                    volumenControl.DispositivoData = dispositivoData;

                    _controlVolumenes.Add(volumenControl);
                }

                volumenControl.SegundosQuedan = TIMEOUT;
            }
        }

        protected void OnDispositivoCambioVolumen(CambioVolumenEventArgs e)
        {
            if (CambioVolumen == null)
                return;

            // Post queues the handler on the captured context without blocking the timer thread,
            // which still holds the control lock.
            _contexto.Post(o =>
            {
                CambioVolumen?.Invoke(this, e);
            }, e);
        }
    }
}
