/*
 * Keeps two in-memory device lists in step with the live devices reported by IDeviceControl and
 * with the stored rows of the Dispositivos table. _dispositivos holds every known device, live or
 * stored. _dataView holds the visible subset (connected, or stored with VerOffline set), sorted by
 * _comparador, and every change to it raises CollectionChanged as Add, Remove, Replace or, after a
 * full sort, Reset. Device events first upsert and persist the table row, then rebuild the
 * Dispositivo model from the device plus the row and replace, insert or remove it in both lists.
 * Row edits and deletions made elsewhere flow back through the RowChanged and RowDeleting
 * handlers, and Dispose unhooks every handler the constructor hooked.
 */
using AoComponents.Model;
using ZenteTo;
using ZenteTo.Providers;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using AoComponents.Comparadores;
using static ZenteTo.ZenteToSet;

namespace AoComponents.Services
{

    public class RepositorioDispositivos : IRepositorioDispositivos
    {

        /// <summary>
        /// Sort order for _dataView; it starts as name ascending and is changed through OrderBy and
        /// OrdenAscendente.
        /// </summary>
        private DispositivoComparer _comparador;

        /// <summary>
        /// Visible subset of _dispositivos; the code places the same Dispositivo instances in both
        /// lists.
        /// </summary>
        private List<Dispositivo> _dataView;

        /// <summary>
        /// Every known device: live ones from the device control plus stored rows that have no live
        /// match.
        /// </summary>
        private List<Dispositivo> _dispositivos;

        private IStreamJoiningObserver _joiningObserver;

        private IDispositivoSensoresProvider _sensoresDataProvider;

        public RepositorioDispositivos(ZenteToSet dataset, IDeviceControl controlIp, IStreamJoiningObserver joiningObserver, IDispositivoSensoresProvider sensoresDataProvider)
        {
            _joiningObserver = joiningObserver;
            DataSet = dataset;
            DeviceControl = controlIp;
            _sensoresDataProvider = sensoresDataProvider;

            _dispositivos = new List<Dispositivo>();
            _comparador = new DispositivoComparer(DispositivoComparer.CampoDispositivo.Nombre, true);

            // Inicializar must run before the handlers are hooked, because the handlers index into
            // _dataView, which Inicializar creates.
            Inicializar();
            EngancharEventos();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public ZenteToSet DataSet { get; private set; }

        /// <summary>
        /// Collección de dispositivos totales
        /// </summary>
        public IList<Dispositivo> DataView => _dataView;

        public IDeviceControl DeviceControl { get; private set; }

        public IEnumerable<Dispositivo> Dispositivos
        {
            get
            {
                // A deferred query: each enumeration rebuilds models for the stored rows whose MAC
                // is not in the view, so hidden offline devices appear alongside the visible ones.
                IEnumerable<Dispositivo> offlineDispositivos = from row in DataSet.Dispositivos
                                                               where !_dataView.Any(d => d.MAC == row.MAC)
                                                               select Dispositivo.FromDispositivosRow(row);
                return _dataView.Union(offlineDispositivos);
            }
        }

        public bool OrdenAscendente
        {
            get { return _comparador.Ascendente; }
            set
            {
                // Setting the current value does nothing; any real change resorts the view and
                // raises Reset. OrderBy follows the same rule.
                if (_comparador.Ascendente == value)
                    return;

                _comparador.Ascendente = value;
                Reordenar();
            }
        }

        public DispositivoComparer.CampoDispositivo OrderBy
        {
            get { return _comparador.Campo; }
            set
            {
                if (_comparador.Campo == value)
                    return;

                _comparador.Campo = value;
                Reordenar();
            }
        }

        public void Dispose()
        {
            DesgancharEventos();
        }

        public Dispositivo DispositivoByMac(string mac)
        {
            // Searches all known devices, not only the visible ones, and returns null when no MAC
            // compares equal.
            return _dispositivos.Find(d => string.Compare(mac, d.MAC) == 0);
        }

        public Dispositivo DispositivoByMac(string mac, Func<Dispositivo> defaultFactory)
        {
            // The factory runs only when the MAC is unknown, and its result is not added to either
            // list.
            return DispositivoByMac(mac) ?? defaultFactory();
        }

        public int GetRelayCountOfDevice(IDevice device)
        {
            try
            {
                // A device whose configurator lacks relays, or which the device control rejects as
                // invalid, counts as having zero relays.
                var rprovider = DeviceControl.GetConfiguratorForDevice(device.MAC) as Evbeto.AIP.Configurators.IHasRelays;
                if (rprovider != null)
                    return rprovider.RelayCount;

                return 0;
            }
            catch (Evbeto.AIP.DeviceNotValidException)
            {
                return 0;
            }
        }

        public int GetSensorCountOfDevice(IDevice device)
        {
            try
            {

                // Same pattern as GetRelayCountOfDevice, applied to digital sensors.
                var sprovider = DeviceControl.GetConfiguratorForDevice(device.MAC) as Evbeto.AIP.Configurators.IHasDigitalSensors;
                if (sprovider != null)
                    return sprovider.SensorCount;

                return 0;
            }
            catch (Evbeto.AIP.DeviceNotValidException)
            {
                return 0;
            }

        }

        /// <summary>
        /// Busca un dispositivo en la lista a partir de su MAC 
        /// </summary>
        /// <param name="mac">Dirección MAC del dispositivo</param>
        /// <returns>NEgativo si no existe</returns>
        public int IndexByMac(string mac)
        {
            // This index refers to _dispositivos; positions in _dataView come from IndexViewByMac
            // instead.
            return _dispositivos.FindIndex(d => string.Compare(mac, d.MAC) == 0);
        }

        protected void OnDataViewChanged(NotifyCollectionChangedEventArgs e)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null invocation.
            var handler = CollectionChanged;
            if (handler != null)
                handler(this, e);
        }

        private void ActualizarDispositivoEnDatos(IDeviceStatus device)
        {
            if (device == null)
                return;

            // Upsert by MAC: an existing row gets a fresh name, type, last-connection time and
            // relay and sensor counts, and a new row also gets its MAC and a 0.5, 0.5 position.
            DispositivosRow rDispositivo = DataSet.Dispositivos.FindByMAC(device.MAC);
            if (rDispositivo != null)
            {
                rDispositivo.BeginEdit();
                rDispositivo.Nombre = device.Name;
                rDispositivo.UltimaConexion = DateTime.Now;
                rDispositivo.Tipo = (int)device.Type;
                rDispositivo.RelesInfo = GetRelayCountOfDevice(device);
                rDispositivo.SensoresInfo = GetSensorCountOfDevice(device);
                rDispositivo.EndEdit();
            }
            else
            {
                rDispositivo = DataSet.Dispositivos.NewDispositivosRow();
                rDispositivo.BeginEdit();
                rDispositivo.MAC = device.MAC;
                rDispositivo.PosX = 0.5f; // Posición en gris
                rDispositivo.PosY = 0.5f;
                rDispositivo.Nombre = device.Name;
                rDispositivo.Tipo = (int)device.Type;
                rDispositivo.UltimaConexion = DateTime.Now;
                rDispositivo.RelesInfo = GetRelayCountOfDevice(device);
                rDispositivo.SensoresInfo = GetSensorCountOfDevice(device);
                rDispositivo.EndEdit();
                DataSet.Dispositivos.AddDispositivosRow(rDispositivo);
            }
            // Persists the row straight away, which also accepts the table's pending changes.
            UpdateDispositivosTable();
        }
        private void BorrarDispositivoEnVista(string mac)
        {
            // Removes the device from the view only; the model stays in _dispositivos so it can
            // reappear later.
            int i = IndexViewByMac(mac);
            if (i >= 0)
            {
                // Borramos el del DataView
                var d = _dataView[i];
                _dataView.RemoveAt(i);

                NotifyCollectionChangedEventArgs ev = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, d, i);
                OnDataViewChanged(ev);
            }
        }
        private void BorrarDispositivoOffline(DispositivosRow rDispositivo)
        {
            Dispositivo d = DispositivoByMac(rDispositivo.MAC);
            // Connected devices are kept even when their row is hidden or being deleted; only
            // disconnected ones leave both lists.
            if (d != null && !d.IsConnected)
            {
                _dispositivos.Remove(d);
                // The index is taken before removal so that the Remove event reports the position
                // the item had.
                int i = _dataView.IndexOf(d);
                if (i >= 0)
                {
                    _dataView.Remove(d);
                    NotifyCollectionChangedEventArgs ev = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, d, i);
                    OnDataViewChanged(ev);
                }
            }
        }

        private bool CambiarDispositivoEnVista(string mac, Dispositivo dispositivoNuevo)
        {
            int i = IndexViewByMac(mac);
            if (i >= 0)
            {
                var dispositivoOriginal = _dataView[i];
                // Replaced in place without resorting, so a renamed device keeps its position
                // until the next Reordenar.
                _dataView[i] = dispositivoNuevo;
                NotifyCollectionChangedEventArgs evento = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, dispositivoNuevo, dispositivoOriginal);
                OnDataViewChanged(evento);

                return true;
            }
            // False tells callers the device is not in the view, so they can insert it instead.
            return false;
        }

        /// <summary>
        /// Notificación de la aplicación del control remoto que indica que ha seleccionado el dispositivo como recurso.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlAip_DispositivoAsignado(object sender, DeviceStreamEventArgs e)
        {
            // Actualizar el registro en base de datos
            ActualizarDispositivoEnDatos(e.Device);

            // The row was updated just above, so the rebuilt model picks up the current stored
            // data; devices not already in _dispositivos are ignored.
            ActualizarDatosDispositivoEnVista(e.Device);
        }
        /// <summary>
        /// Async void event handler. The row is saved before the sensor update is awaited, and the
        /// model is built afterwards from the refreshed row, so it combines the live status with
        /// the stored settings.
        /// </summary>
        private async void ControlAip_DispositivoConectado(object sender, DeviceEventArgs e)
        {

            // Actualizar el registro en base de datos
            ActualizarDispositivoEnDatos(e.Device);

            await ActualizarSensoresDisponibles(e.Device);

            int i = IndexByMac(e.Device.MAC);
            DispositivosRow rDispositivo = DataSet.Dispositivos.FindByMAC(e.Device.MAC);
            Dispositivo nuevo = Dispositivo.FromData(e.Device, rDispositivo);
            if (i >= 0)
            {
                // Está en la lista, actualizar
                _dispositivos[i] = nuevo;
            }
            else
            {
                // No estaba en la lista, añadir
                _dispositivos.Add(nuevo);

            }

            if (EsDispositivoVisible(nuevo))
            {
                // Actualizar datos del que está en la lista de la vista
                if (!CambiarDispositivoEnVista(e.Device.MAC, nuevo)) // Si no existía lo añadimos
                    InsertarDispositivoEnVista(nuevo);

                // A full resort after the in-place replace or positional insert, which raises
                // Reset in addition to the Replace or Add event.
                Reordenar();
            }
        }

        private async System.Threading.Tasks.Task ActualizarSensoresDisponibles(IDevice device)
        {
            var curNames = DeviceControl.GetSensorServiceForDevice(device.MAC).Sensors.Select(s => s.Name).ToArray();

            // Skips the provider call when the device currently reports no sensors.
            if (curNames.Any())
                await this._sensoresDataProvider.AddNewSensors(device.MAC, curNames); // Actualizar lista de sensores no borra los antiguos.


        }
        private void ControlAip_DispositivoDesconectado(object sender, DeviceEventArgs e)
        {
            var mac = e.Device.MAC;
            int i = IndexByMac(mac);
            // En principio el dispositivo debe estar o en lista de base datos o en lista local ///

            var rDispositivo = DataSet.Dispositivos.FindByMAC(mac);


            // A MAC unknown to _dispositivos is ignored.
            if (i >= 0)
            {
                // No stored row means the device was known only while live, so it is removed from
                // both lists.
                if (rDispositivo == null)
                {
                    _dispositivos.RemoveAt(i);
                    BorrarDispositivoEnVista(mac);
                }
                else // Si está en base de datos => quitamos de la lista de disponibles.
                {
                    // The replacement model is built from the stored row alone, without live
                    // status.
                    Dispositivo d = Dispositivo.FromDispositivosRow(rDispositivo);
                    _dispositivos[i] = d;

                    if (rDispositivo.VerOffline)
                    {
                        CambiarDispositivoEnVista(mac, d); // Hay que sustituarlo
                    }
                    else
                    {
                        // Offline devices that are not set to show offline leave the view but
                        // remain in _dispositivos.
                        BorrarDispositivoEnVista(mac);
                    }
                }
            }
        }

        private void ControlAip_DispositivoEstado(object sender, DeviceEventArgs e)
        {
            ActualizarDispositivoEnDatos(e.Device);

            ActualizarDatosDispositivoEnVista(e.Device);
        }

        /// <summary>
        /// Notificación de la aplicación del control remoto que indica que ha dejado de utilizar el dispositivo como recurso.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlAip_DispositivoLiberado(object sender, DeviceStreamEventArgs e)
        {
            ActualizarDispositivoEnDatos(e.Device);

            ActualizarDatosDispositivoEnVista(e.Device);
        }

        private void ActualizarDatosDispositivoEnVista(IDeviceStatus device)
        {
            // Only devices already in _dispositivos are refreshed; an unknown MAC is ignored
            // rather than added.
            int i = IndexByMac(device.MAC);
            if (i >= 0)
            {
                var dispositivoModificado = Dispositivo.FromData(device, DataSet.Dispositivos.FindByMAC(device.MAC));
                _dispositivos[i] = dispositivoModificado;

                CambiarDispositivoEnVista(device.MAC, dispositivoModificado);
            }
        }

        private void DataSet_Dispositivos_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only field edits are handled; added rows and the Commit actions raised by
            // AcceptChanges in UpdateDispositivosTable are ignored here.
            if (e.Action == DataRowAction.Change) // Afecta a VerOffline
            {
                DispositivosRow r = e.Row as DispositivosRow;
                Dispositivo d = DispositivoByMac(r.MAC);
                if (d != null)
                {
                    if (!d.IsConnected && !r.VerOffline) // Si está desconectado hay que borrar
                    {
                        BorrarDispositivoOffline(r); // De la lista de dispositivos
                    }
                    else // Dejar en la vista y reemplazar y actualizar el dispositivo en la lista
                    {
                        // The view entry is this same instance, so a Replace with identical old
                        // and new items is enough to make listeners refresh it.
                        d.VerOffline = r.VerOffline;
                        string mac = d.MAC;
                        int index = IndexViewByMac(mac);
                        if (index >= 0)
                        {
                            // Notificar cambios
                            NotifyCollectionChangedEventArgs ev = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, d, d);
                            OnDataViewChanged(ev);
                        }
                    }
                }
            }
        }

        private void DataSet_Dispositivos_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            // Deleting a row drops a disconnected device from both lists; a connected one stays as
            // a live device.
            BorrarDispositivoOffline(e.Row as DispositivosRow);
        }

        private void DesgancharEventos()
        {

            // Must mirror EngancharEventos handler for handler, or the repository stays subscribed
            // after Dispose.
            DeviceControl.DeviceConnected -= ControlAip_DispositivoConectado;
            DeviceControl.DeviceDisconnected -= ControlAip_DispositivoDesconectado;
            DeviceControl.DeviceStateChanged -= ControlAip_DispositivoEstado;
            _joiningObserver.DeviceLeftStream -= ControlAip_DispositivoLiberado;
            _joiningObserver.DeviceJoinedStream -= ControlAip_DispositivoAsignado;
            this.DataSet.Dispositivos.RowDeleting -= this.DataSet_Dispositivos_RowDeleting;
            this.DataSet.Dispositivos.RowChanged -= this.DataSet_Dispositivos_RowChanged;
        }

        /// <summary>
        /// Busca un dispositivo (model) en la lista a partir de su MAC 
        /// </summary>
        /// <param name="mac">Dirección MAC del dispositivo</param>
        /// <returns>Nulo si no existe</returns>
        private Dispositivo DispositivoViewByMac(string mac)
        {
            return _dataView.Find(d => string.Compare(mac, d.MAC) == 0);
        }



        private void EngancharEventos()
        {
            DeviceControl.DeviceConnected += ControlAip_DispositivoConectado;
            DeviceControl.DeviceDisconnected += ControlAip_DispositivoDesconectado;
            DeviceControl.DeviceStateChanged += ControlAip_DispositivoEstado;
            _joiningObserver.DeviceLeftStream += ControlAip_DispositivoLiberado;
            _joiningObserver.DeviceJoinedStream += ControlAip_DispositivoAsignado;
            this.DataSet.Dispositivos.RowDeleting += this.DataSet_Dispositivos_RowDeleting;
            this.DataSet.Dispositivos.RowChanged += this.DataSet_Dispositivos_RowChanged;
        }

        private bool EsDispositivoVisible(Dispositivo d)
        {
            // The same rule that Inicializar uses to build the view.
            return d.IsConnected || d.VerOffline;
        }

        private int IndexViewByMac(string mac)
        {
            return _dataView.FindIndex(d => string.Compare(mac, d.MAC) == 0);
        }

        /// <summary>
        /// Crear la lista de dispositivos a partir de los dispositivos virtuales en línea y los de base de datos
        /// </summary>
        private void Inicializar()
        {
            // Copiar dispositivos AIP a lista interna
            foreach (IDeviceStatus device in DeviceControl.Devices)
            {
                // Live devices come first, each paired with its matching stored row, which may be
                // null.
                var databaseMatch = DataSet.Dispositivos.FindByMAC(device.MAC);
                _dispositivos.Add(Dispositivo.FromData(device, databaseMatch));
            }

            // Para todos los que están en la base de datos, completar los que no están
            foreach (var rDispositivo in DataSet.Dispositivos)
            {
                // A stored row is added only when no live device already has its MAC, so a stored
                // row never duplicates a live device.
                if (DispositivoByMac(rDispositivo.MAC) == null)
                    _dispositivos.Add(Dispositivo.FromDispositivosRow(rDispositivo));
            }

            _dataView = _dispositivos.Where(d => d.IsConnected || d.VerOffline).ToList();
            Reordenar(); // Ordenar por nombre
        }

        /// <summary>
        /// Inseta un dispositivo en la vista y envía la notificación
        /// </summary>
        /// <param name="dispositivo"></param>
        private void InsertarDispositivoEnVista(Dispositivo dispositivo)
        {
            // Buscar dónde lo insertamos, en este caso hay orden insertamos de forma ordenada.
            int i = 0;
            // Walks the view and stops at the first entry d for which _comparador.Compare(d,
            // dispositivo) is negative; the new device goes before that entry, or at the end when
            // the walk never stops. For example, if Compare returns 1, 0 and -1 for three entries,
            // i ends at 2.
            foreach (var d in _dataView)
            {
                if (_comparador.Compare(d, dispositivo) < 0)
                    break;
                ++i;
            }
            _dataView.Insert(i, dispositivo);

            // The Add event carries the insert index so that bound lists can insert at the same
            // place.
            NotifyCollectionChangedEventArgs evento = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, dispositivo, i);
            OnDataViewChanged(evento);
        }
        private void InsertarDispositivoOffline(DispositivosRow rDispositivo)
        {
            var d = Dispositivo.FromDispositivosRow(rDispositivo);
            // Added to both lists so that later lookups by MAC find it.
            _dispositivos.Add(d);
            InsertarDispositivoEnVista(d);
        }

        private void Reordenar()
        {
            // List.Sort is not stable, so devices that compare equal may swap places; Reset tells
            // listeners to reload the whole view.
            _dataView.Sort(_comparador);
            OnDataViewChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void UpdateDispositivosTable()
        {
            var adapter = ZenteToProvider.GetInstance().Adaptadores.DispositivosTableAdapter;
            // Only pending row changes are sent, and AcceptChanges then marks them as saved so the
            // next call sends only later edits. AcceptChanges runs even when nothing changed, and
            // is not reached if Update throws.
            var changes = ((DataTable)DataSet.Dispositivos).GetChanges();
            if (changes != null)
                adapter.Update((DispositivosDataTable)changes);
            ((DataTable)DataSet.Dispositivos).AcceptChanges();
        }

        public void SetMostrarOffline(string mac, bool showOffline)
        {
            // The MAC must have a stored row; the flag is saved before either list is touched.
            DispositivosRow r = DataSet.Dispositivos.FindByMAC(mac);
            r.BeginEdit();
            r.VerOffline = showOffline;
            // EndEdit raises RowChanged, so DataSet_Dispositivos_RowChanged may already have
            // updated or removed the model before the checks below run.
            r.EndEdit();

            UpdateDispositivosTable();

            // Si no existe, el cambio nos lo cargamos porque si no está online debe desaparecer de la vista         
            Dispositivo d = DispositivoByMac(mac);
            if (d == null)
            {
                if (showOffline) /// quien lo dejó en modo showOffline lo daba de alta en _dispositivos
                    InsertarDispositivoOffline(r); /// Insertar en vista
            }
            else
            {
                // A hidden device that is offline only leaves the view. Otherwise the flag is
                // copied to the model and its view entry is replaced, or inserted if it was not
                // visible yet.
                if (!showOffline && !d.IsConnected)
                    BorrarDispositivoEnVista(mac);
                else
                {
                    d.VerOffline = showOffline;
                    if (!CambiarDispositivoEnVista(d.MAC, d))
                        InsertarDispositivoEnVista(d);
                }

            }
        }
    }

}
