/*
 * Shows the devices of the shared ZenteToSet whose last connection is older than the filter date,
 * and lets the user mark and delete them. Init wires the events and starts _bgwCalculoCache with
 * the current filter options. Its DoWork builds a DispositivoCacheInfoItem list on a background
 * thread, and its completion binds that list to the grid and resets the mark-all button. Removal
 * deletes the marked rows in _datos, saves only the pending changes on _bgwActualizacionBD, and
 * then recomputes the list. esperaUi locks the window while either worker runs, and
 * _valorMarcadoFilas with _marcandoTodos keep the mark-all button in step with the check boxes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZenteTo;
using AoComponents.UI.Legacy;
using System.Drawing;
using DorteVik;
using Evbeto.AIP.Helpers;
using Evbeto.AIP;


namespace DortaLix
{
    public class MantenimientoFrm : Form, ICulturizable
    {
        private DataGridView _dgvDispositivos;
        private Button _btLimpiarSeleccionados;
        private Button _btSalir;
        private Label _lbTituloDispositivos;
        private Button _btOpcionesFiltrado;
        private Button _btMarcarTodos;
        private ToolTip _tooltip;
        private DataGridViewTextBoxColumn _colNombre;
        private DataGridViewTextBoxColumn _colMac;
        private DataGridViewTextBoxColumn _colTipo;
        private DataGridViewTextBoxColumn _colUltimaConexion;
        private DataGridViewTextBoxColumn _colMensajes;
        private DataGridViewTextBoxColumn _colEventos;
        private DataGridViewCheckBoxColumn _colLimpiar;
        private IContainer components = null;

        /// <summary>
        /// Shared DataSet from the ZenteToProvider singleton. The cache worker reads it off the UI
        /// thread, and removal deletes rows from it and accepts the changes.
        /// </summary>
        private ZenteToSet _datos=null;
        /// <summary>
        /// The list bound to the grid. It is replaced on every recompute, and its MarcadoBorrar
        /// values are edited through the check box column and read by removal.
        /// </summary>
        private List<DispositivoCacheInfoItem> _cacheInfo = null;
        private BackgroundWorker _bgwCalculoCache = null;
        private BackgroundWorker _bgwActualizacionBD = null;
        private MantenimientoFiltroDialog _opcionesFiltrado = null;
        /// <summary>
        /// The value the mark-all button writes to every item on its next click: true marks, false
        /// unmarks. OnMarcadosTodosCambio turns it into the button text.
        /// </summary>
        private bool _valorMarcadoFilas = false;
        /// <summary>
        /// True only during _btMarcarTodos_Click, so that CellValueChanged skips its scan while
        /// items are rewritten in bulk.
        /// </summary>
        private bool _marcandoTodos = false;

        public MantenimientoFrm()
        {
            InitializeComponent();
            // _datos must be set before Init, because Init ends by starting the worker that
            // iterates _datos.Dispositivos.
            _datos = ZenteToProvider.GetInstance().DataSet;
            Init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this._dgvDispositivos = new DataGridView();
            this._btLimpiarSeleccionados = new Button();
            this._btSalir = new Button();
            this._lbTituloDispositivos = new Label();
            this._btOpcionesFiltrado = new Button();
            this._btMarcarTodos = new Button();
            this._tooltip = new ToolTip(this.components);
            this._colNombre = new DataGridViewTextBoxColumn();
            this._colMac = new DataGridViewTextBoxColumn();
            this._colTipo = new DataGridViewTextBoxColumn();
            this._colUltimaConexion = new DataGridViewTextBoxColumn();
            this._colMensajes = new DataGridViewTextBoxColumn();
            this._colEventos = new DataGridViewTextBoxColumn();
            this._colLimpiar = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize)(this._dgvDispositivos)).BeginInit();
            this.SuspendLayout();
            // 
            // _dgvDispositivos
            // 
            this._dgvDispositivos.AllowUserToAddRows = false;
            this._dgvDispositivos.AllowUserToDeleteRows = false;
            this._dgvDispositivos.AllowUserToOrderColumns = true;
            this._dgvDispositivos.AllowUserToResizeRows = false;
            this._dgvDispositivos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvDispositivos.Columns.AddRange(new DataGridViewColumn[] {
                this._colNombre,
                this._colMac,
                this._colTipo,
                this._colUltimaConexion,
                this._colMensajes,
                this._colEventos,
                this._colLimpiar});
            this._dgvDispositivos.Location = new Point(12, 47);
            this._dgvDispositivos.Name = "_dgvDispositivos";
            this._dgvDispositivos.RowHeadersVisible = false;
            this._dgvDispositivos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._dgvDispositivos.Size = new Size(708, 386);
            this._dgvDispositivos.TabIndex = 0;
            // 
            // _btLimpiarSeleccionados
            // 
            this._btLimpiarSeleccionados.Location = new Point(364, 439);
            this._btLimpiarSeleccionados.Name = "_btLimpiarSeleccionados";
            this._btLimpiarSeleccionados.Size = new Size(208, 23);
            this._btLimpiarSeleccionados.TabIndex = 1;
            this._btLimpiarSeleccionados.Text = "_LIMPIAR_SELECCIONADOS_";
            this._btLimpiarSeleccionados.UseVisualStyleBackColor = true;
            // 
            // _btSalir
            // 
            this._btSalir.Location = new Point(645, 470);
            this._btSalir.Name = "_btSalir";
            this._btSalir.Size = new Size(75, 23);
            this._btSalir.TabIndex = 2;
            this._btSalir.Text = "_SALIR_";
            this._btSalir.UseVisualStyleBackColor = true;
            // 
            // _lbTituloDispositivos
            // 
            this._lbTituloDispositivos.AutoSize = true;
            this._lbTituloDispositivos.Location = new Point(12, 23);
            this._lbTituloDispositivos.Name = "_lbTituloDispositivos";
            this._lbTituloDispositivos.Size = new Size(247, 13);
            this._lbTituloDispositivos.TabIndex = 3;
            this._lbTituloDispositivos.Text = "_DISPOSITIVOS_POR_FECHA_DE_CONEXION_";
            // 
            // _btOpcionesFiltrado
            // 
            this._btOpcionesFiltrado.Location = new Point(12, 439);
            this._btOpcionesFiltrado.Name = "_btOpcionesFiltrado";
            this._btOpcionesFiltrado.Size = new Size(178, 23);
            this._btOpcionesFiltrado.TabIndex = 4;
            this._btOpcionesFiltrado.Text = "_OPCIONES_FILTRADO_";
            this._btOpcionesFiltrado.UseVisualStyleBackColor = true;
            // 
            // _btMarcarTodos
            // 
            this._btMarcarTodos.Location = new Point(578, 439);
            this._btMarcarTodos.Name = "_btMarcarTodos";
            this._btMarcarTodos.Size = new Size(142, 23);
            this._btMarcarTodos.TabIndex = 5;
            this._btMarcarTodos.Text = "_MARCAR_TODOS_";
            this._btMarcarTodos.UseVisualStyleBackColor = true;
            // 
            // _colNombre
            // 
            this._colNombre.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._colNombre.HeaderText = "_NOMBRE_";
            this._colNombre.Name = "_colNombre";
            this._colNombre.ReadOnly = true;
            // 
            // _colMac
            // 
            this._colMac.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colMac.HeaderText = "MAC";
            this._colMac.Name = "_colMac";
            this._colMac.ReadOnly = true;
            this._colMac.Width = 55;
            // 
            // _colTipo
            // 
            this._colTipo.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colTipo.HeaderText = "_TIPO_";
            this._colTipo.Name = "_colTipo";
            this._colTipo.ReadOnly = true;
            this._colTipo.Width = 69;
            // 
            // _colUltimaConexion
            // 
            this._colUltimaConexion.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this._colUltimaConexion.HeaderText = "_ULTIMA_";
            this._colUltimaConexion.Name = "_colUltimaConexion";
            this._colUltimaConexion.ReadOnly = true;
            this._colUltimaConexion.Width = 84;
            // 
            // _colMensajes
            // 
            this._colMensajes.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this._colMensajes.HeaderText = "_MENSAJES_";
            this._colMensajes.Name = "_colMensajes";
            this._colMensajes.ReadOnly = true;
            this._colMensajes.Width = 101;
            // 
            // _colEventos
            // 
            this._colEventos.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this._colEventos.HeaderText = "_EVENTOS_";
            this._colEventos.Name = "_colEventos";
            this._colEventos.ReadOnly = true;
            this._colEventos.Width = 95;
            // 
            // _colLimpiar
            // 
            this._colLimpiar.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this._colLimpiar.HeaderText = "_LIMPIAR_";
            this._colLimpiar.Name = "_colLimpiar";
            this._colLimpiar.Resizable = DataGridViewTriState.True;
            this._colLimpiar.SortMode = DataGridViewColumnSortMode.Automatic;
            this._colLimpiar.Width = 87;
            // 
            // MantenimientoFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(732, 505);
            this.Controls.Add(this._btMarcarTodos);
            this.Controls.Add(this._btOpcionesFiltrado);
            this.Controls.Add(this._lbTituloDispositivos);
            this.Controls.Add(this._btSalir);
            this.Controls.Add(this._btLimpiarSeleccionados);
            this.Controls.Add(this._dgvDispositivos);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "MantenimientoFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MantenimientoFrm";
            ((ISupportInitialize)(this._dgvDispositivos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Init()
        {
            _cacheInfo = new List<DispositivoCacheInfoItem>();
            _opcionesFiltrado = new MantenimientoFiltroDialog();
            _btOpcionesFiltrado.Click += _btOpcionesFiltrado_Click;
            _bgwCalculoCache = new BackgroundWorker { WorkerSupportsCancellation = false, WorkerReportsProgress = false };
            _bgwCalculoCache.DoWork += _bgwCalculoCache_DoWork;
            _bgwCalculoCache.RunWorkerCompleted += _bgwCalculoCache_RunWorkerCompleted;
            _bgwActualizacionBD = new BackgroundWorker { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
            _bgwActualizacionBD.DoWork += _bgwActualizacionBD_DoWork;
            _bgwActualizacionBD.RunWorkerCompleted += _bgwActualizacionBD_RunWorkerCompleted;            

            // Mapeo de propiedades de las columnas del dataGridView con las Propiedades del objeto enlazado:
            _colMac.DataPropertyName="MAC";
            _colNombre.DataPropertyName="Nombre";
            _colEventos.DataPropertyName="NumeroEventos";
            _colMensajes.DataPropertyName="NumeroMensajes";
            _colLimpiar.DataPropertyName="MarcadoBorrar";
            _colTipo.DataPropertyName = "Tipo";
            _colUltimaConexion.DataPropertyName = "UltimaConexion";
            _colUltimaConexion.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            _colUltimaConexion.DefaultCellStyle.Format = "dd/MM/yyyy";
            // Starts as true to match the "marcar" button text that CargarIdiomaActual sets. A new
            // list has no marked items, so the first click marks.
            _valorMarcadoFilas=true;
            _colEventos.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            _colMensajes.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // With automatic generation off, only the seven designer columns show, each bound to
            // an item property through the DataPropertyName values above.
            _dgvDispositivos.AutoGenerateColumns = false;
            //  Enlaza el datagridview con la estructura de datos de la caché de dispositivos:
            _dgvDispositivos.DataSource = new List<DispositivoCacheInfoItem>();
            // Asigna los eventos de botones al form:
            _btLimpiarSeleccionados.Click += _btLimpiarSeleccionados_Click;
            _btSalir.Click += _btSalir_Click;
            _btMarcarTodos.Click+=_btMarcarTodos_Click;
            // Replaces the CenterScreen start position set in InitializeComponent.
            this.StartPosition = FormStartPosition.CenterParent;
            // Conexión de los eventos del dataGridView:
            _dgvDispositivos.RowPostPaint += _dgvDispositivos_RowPostPaint;
            _dgvDispositivos.CellParsing += _dgvDispositivos_CellParsing;
            _dgvDispositivos.CellValueChanged += _dgvDispositivos_CellValueChanged;
            _dgvDispositivos.CellFormatting += _dgvDispositivos_CellFormatting;
            // Localización de la ventana (ICulturized):
            CargarIdiomaActual();
            // Calcular caché dispositivos (asíncrono) - Se lanza un thread en segundo plano:
            CalcularCacheDispositivos();
        }

        /// <summary>
        /// Colors every cell of a row light red when its messages plus events exceed zero. For
        /// example, 0 messages and 2 events gives 2 &gt; 0, so the row is red. Convert.ToInt32
        /// turns a null cell value into 0.
        /// </summary>
        void _dgvDispositivos_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridViewRow linea = _dgvDispositivos.Rows[e.RowIndex];
            int numEve;
            numEve =Convert.ToInt32(linea.Cells[_colEventos.Name].Value);
            if ((Convert.ToInt32(linea.Cells[_colMensajes.Name].Value) + numEve)>0)
            {
                foreach (DataGridViewCell celda in linea.Cells)
                {
                    celda.Style.ForeColor=DalvaRel.RojoClaro;
                }
            }
        }

        void _dgvDispositivos_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
        }

        /// <summary>
        /// Recomputes the mark-all flag from _cacheInfo after a check box edit. The flag becomes
        /// true if any item is still unmarked, and false only when all are marked.
        /// </summary>
        void _dgvDispositivos_CellValueChanged(object sender,DataGridViewCellEventArgs e)
        {
            if (_marcandoTodos) return;

            // Actualizar _valorMarcadoFilas:
            if (e.ColumnIndex == _colLimpiar.Index)
            {
                bool valorInicial=_valorMarcadoFilas;

                _valorMarcadoFilas = false;
                foreach (DispositivoCacheInfoItem info in _cacheInfo)
                    if (!info.MarcadoBorrar)
                    {
                        _valorMarcadoFilas = true;
                        break;
                    }

                // The button text is reloaded only when the flag flips. For example, with all 3
                // rows marked, unchecking one sets the flag back to true and the button to "mark".
                if (valorInicial != _valorMarcadoFilas)
                    OnMarcadosTodosCambio();
            }
        }
        
        /// <summary>
        /// Replaces the DeviceType value of the Tipo column with its localized text. The text is
        /// looked up under the "enum.DeviceType" prefix by the enum member name.
        /// </summary>
        void _dgvDispositivos_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Acciones para la columna "Tipo":
            if (_colTipo.Index == e.ColumnIndex)
            {
                // Recoger el valor enum desde el evento:
                DeviceType tipo = (DeviceType)e.Value;
                // Recoger de manera modular los literales desde los resources:
                AppResourceManager resourceManager = new AppResourceManager();
                resourceManager.BeginPrefix("enum.DeviceType");
                e.Value = resourceManager.GetString(Enum.GetName(typeof(DeviceType), tipo));
                // Marcar el evento como despachado:
                e.FormattingApplied=true;
            }
        }

        private void _btLimpiarSeleccionados_Click(object sender,EventArgs e)
        {
            LimpiarDispositivosMarcados();
        }
        
        private void _btSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on the worker thread with the filter options passed to RunWorkerAsync. It returns
        /// the filtered list in e.Result for the completion handler.
        /// </summary>
        private void _bgwCalculoCache_DoWork(object sender, DoWorkEventArgs e)
        {
            DispositivoCacheInfoItem nfo;
            List<DispositivoCacheInfoItem> lstCacheInfo = new List<DispositivoCacheInfoItem>();
            MantenimientoFiltroDialog.OpcionesFiltrado opciones;

            opciones = (MantenimientoFiltroDialog.OpcionesFiltrado)e.Argument;
            foreach (ZenteToSet.DispositivosRow disp in _datos.Dispositivos)
            {
                // Only devices connected strictly before the filter date stay. For example, with a
                // filter date of the 10th, a device last seen on the 10th is skipped and one seen
                // on the 9th is kept.
                if ((disp.UltimaConexion >= opciones.UltimaConexion))
                    continue;

                nfo = new DispositivoCacheInfoItem();
                // The MAC is shown with ':' separators. Removal strips them again to get the key
                // FindByMAC expects.
                nfo.MAC = NetworkHelper.FormatMAC(disp.MAC, ":");
                nfo.Nombre = disp.Nombre;
                // Events, messages and positioning are counted from the device's related child
                // rows in the DataSet.
                nfo.NumeroEventos = disp.GetDispositivosEventosRows().Length;
                nfo.NumeroMensajes = disp.GetDispositivosMensajeRows().Length;
                nfo.Posicionado = disp.GetDispositivosAreasRows().Length > 0;
                nfo.UltimaConexion = disp.UltimaConexion;
                nfo.Tipo = (DeviceType)disp.Tipo;

                // Each enabled option excludes a device. SinEventos drops any device with at least
                // one event, and NoPosicionado drops any device with area rows.
                if (opciones.SinEventos && nfo.NumeroEventos > 0)
                    continue;
                if (opciones.SinMensajes && nfo.NumeroMensajes > 0)
                    continue;
                if (opciones.NoPosicionado && nfo.Posicionado)
                    continue;
                // The name and MAC patterns are case-insensitive substring matches. An empty
                // pattern skips the test.
                if ((!string.IsNullOrEmpty(opciones.PatronNombre)) &&
                    (!nfo.Nombre.ToLowerInvariant().Contains(opciones.PatronNombre.ToLowerInvariant())))
                    continue;
                if ((!string.IsNullOrEmpty(opciones.PatronMac)) &&
                    (!nfo.MAC.ToLowerInvariant().Contains(opciones.PatronMac.ToLowerInvariant())))
                    continue;
                // An empty Tipos array accepts every type. Otherwise the device type must be one
                // of the listed values.
                if ((opciones.Tipos.Length > 0) &&
                    (Array.IndexOf<DeviceType>(opciones.Tipos, nfo.Tipo) < 0))
                    continue;
                
                lstCacheInfo.Add(nfo);
            }

            e.Result = lstCacheInfo;
        }
        /// <summary>
        /// Runs on the UI thread, and both _cacheInfo and the grid get the same list object. Check
        /// box edits in the grid therefore land on the items that LimpiarDispositivosMarcados
        /// reads.
        /// </summary>
        private void _bgwCalculoCache_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {            
            List<DispositivoCacheInfoItem> calculo=(List<DispositivoCacheInfoItem>)e.Result;
            _cacheInfo = calculo;
            _dgvDispositivos.DataSource = calculo;
            esperaUi(false);
            // A freshly built list has no marked items, so the flag returns to true and the button
            // to "mark".
            _valorMarcadoFilas = true;
            OnMarcadosTodosCambio();
        }
        private void _bgwActualizacionBD_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread with the changes-only copy. Any exception ends up in
            // RunWorkerCompleted's Error, which the completion handler reads.
            DataSet cambios = (DataSet)e.Argument;
            ZenteToProvider.GetInstance().Adaptadores.Manager.UpdateAll((ZenteToSet)cambios);
        }

        /// <summary>
        /// Shows any save error, then always rebuilds the list from _datos, which runs the cache
        /// worker again.
        /// </summary>
        void _bgwActualizacionBD_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            CalcularCacheDispositivos();
        }
        
        /// <summary>
        /// Only OK reloads the list. A bold button font shows that filter options are set, and the
        /// tooltip gets the dialog's description.
        /// </summary>
        void _btOpcionesFiltrado_Click(object sender, EventArgs e)
        {
            if (_opcionesFiltrado.ShowDialog() == DialogResult.OK)
            {
                CalcularCacheDispositivos();
                // Alarma visual y del botón y el tooltip:
                if(_opcionesFiltrado.OpcionesVacias)
                {
                    _btOpcionesFiltrado.Font = new Font(_btOpcionesFiltrado.Font, FontStyle.Regular);
                }
                else
                {
                    _btOpcionesFiltrado.Font = new Font(_btOpcionesFiltrado.Font, FontStyle.Bold);
                }
                this._tooltip.SetToolTip(_btOpcionesFiltrado, _opcionesFiltrado.Descripcion);

            }
        }
                
        /// <summary>
        /// Applies the flag to every item, then inverts the flag. For example, with the flag true,
        /// all items become marked and the flag becomes false, so the next click unmarks. The flag
        /// flips even when the list is empty.
        /// </summary>
        void _btMarcarTodos_Click(object sender, EventArgs e)
        {
            _marcandoTodos = true;
            int i;
            bool nuevoValorMarcadosTodos = true;

            if (_cacheInfo.Count > 0)
            {
                for (i = 0; i < _cacheInfo.Count; i++)
                    _cacheInfo[i].MarcadoBorrar = _valorMarcadoFilas;
            }
            // Refresh repaints the grid so the check boxes show the values written straight into
            // the items.
            _dgvDispositivos.Refresh();
            // Contrarioa a marcar/desmarcar todos.. en función del estado actual:
            _valorMarcadoFilas = _valorMarcadoFilas ^ nuevoValorMarcadosTodos;
            OnMarcadosTodosCambio();
            _marcandoTodos = false;
        }
                      
        /// <summary>
        /// true disables the grid, the removal, filter and exit buttons and shows the wait cursor while a
        /// worker runs. The mark-all button stays enabled.
        /// </summary>
        private void esperaUi(bool desactivar)
        {
            _btLimpiarSeleccionados.Enabled = !desactivar;            
            _btOpcionesFiltrado.Enabled = !desactivar;
            _btSalir.Enabled = !desactivar;
            _dgvDispositivos.Enabled = !desactivar;
            this.UseWaitCursor = desactivar;
        }

        /// <summary>
        /// Collects the MACs of the marked items and asks for confirmation, with a warning when a
        /// marked device has messages or events. It then deletes the rows in _datos and saves the
        /// changes on the update worker.
        /// </summary>
        private void LimpiarDispositivosMarcados()
        {
            AppResourceManager resourceManager = new AppResourceManager();
            List<string> marcados = new List<string>();
            bool borraAsociados=false;
            
            // Recoger las filas marcadas y guardar las MAC:
            // Guardar también si se va a borrar asociados (dispositivos con mensajes o eventos asociados):
            foreach (var disp in _cacheInfo)
            {
                if (disp.MarcadoBorrar)
                {
                    // Removing ':' turns a displayed MAC such as "AA:BB" back into "AABB", the key
                    // FindByMAC looks up.
                    string mac = disp.MAC.Replace(":", "");
                    marcados.Add(mac);
                    // One marked device with any messages or events is enough to switch the prompt
                    // to the warning text and icon.
                    borraAsociados |= (disp.NumeroMensajes + disp.NumeroEventos) > 0;
                }
            }
            
            // With nothing marked there is no prompt and no save.
            if (marcados.Count == 0)
                return;

            string mensaje;
            MessageBoxIcon icono;
            if (borraAsociados)
            {
                mensaje = resourceManager.GetString("MantenimientoFrm.MessageBox.LimpiarConAsociados.Text");
                icono = MessageBoxIcon.Warning;
            }
            else
            {
                mensaje = resourceManager.GetString("MantenimientoFrm.MessageBox.LimpiarSinAsociados.text");
                icono = MessageBoxIcon.Information;
            }

            if (MessageBox.Show(mensaje, this.Text, MessageBoxButtons.YesNo, icono) == DialogResult.No)
                return;
            else
            {
                // Crear DataSet conteniendo solo los cambios:
                foreach (string mac in marcados)
                {
                    var row = _datos.Dispositivos.FindByMAC(mac);
                    // A MAC with no matching row is skipped, so only rows actually found are
                    // deleted.
                    if (row != null)
                        row.Delete();
                }
                // GetChanges takes every pending change in _datos, including these deletions, as a
                // separate set for the worker thread.
                var set = _datos.GetChanges();
                // Lanzar thread de actualización:
                esperaUi(true);
                // The controls stay disabled until the worker ends. Its completion handler then
                // starts a recompute, whose own completion re-enables them.
                _bgwActualizacionBD.RunWorkerAsync(set);
                // After AcceptChanges the deletions are no longer pending in _datos, so repeating
                // the removal never finds those MACs again. A failed save is reported when the
                // worker ends.
                _datos.AcceptChanges();
            }
        }

        /// <summary>
        /// Reads the current options from the filter dialog and disables the window. The cache
        /// worker's completion handler re-enables it.
        /// </summary>
        private void CalcularCacheDispositivos()
        {
            MantenimientoFiltroDialog.OpcionesFiltrado opcionesFiltrado;
            opcionesFiltrado=_opcionesFiltrado.Opciones;
            esperaUi(true);
            _bgwCalculoCache.RunWorkerAsync(opcionesFiltrado);
        }

        /// <summary>
        /// A true flag shows the "mark" text and false shows the "unmark" text, both taken under
        /// the "MantenimientoFrm" prefix.
        /// </summary>
        private void OnMarcadosTodosCambio()
        {
            AppResourceManager resourceManager = new AppResourceManager();
            resourceManager.BeginPrefix("MantenimientoFrm");

            if (_valorMarcadoFilas)
                _btMarcarTodos.Text = resourceManager.GetString("_btMarcarTodos.marcar.text");
            else
                _btMarcarTodos.Text = resourceManager.GetString("_btMarcarTodos.desmarcar.text");                
        }
       
        #region ICulturized
        /// <summary>
        /// Loads the form-specific texts under the "MantenimientoFrm" prefix, then the shared
        /// labels under "common". Each prefix is closed with EndPrefix before the next one begins.
        /// </summary>
        public virtual void CargarIdiomaActual()
        {
            AppResourceManager resourceManager = new AppResourceManager();
            
            resourceManager.BeginPrefix("MantenimientoFrm");
            this.Text = resourceManager.GetString("text");
            _lbTituloDispositivos.Text = resourceManager.GetString("_lbDispositivos.text");
            _colLimpiar.HeaderText = resourceManager.GetString("_colLimpiar.text");
            _btLimpiarSeleccionados.Text = resourceManager.GetString("_btAplicar.text");
            _colUltimaConexion.HeaderText = resourceManager.GetString("_colUltimaConexion.text");
            // Always sets the "mark" text, which matches the flag value Init gives it after this
            // call.
            _btMarcarTodos.Text = resourceManager.GetString("_btMarcarTodos.marcar.text");
            _btOpcionesFiltrado.Text = resourceManager.GetString("_btOpcionesFiltrado.text");

            resourceManager.EndPrefix();

            resourceManager.BeginPrefix("common");
            _colNombre.HeaderText = resourceManager.GetString("nombre");
            _colEventos.HeaderText = resourceManager.GetString("eventos");
            _colMensajes.HeaderText = resourceManager.GetString("mensajes");
            _btSalir.Text = resourceManager.GetString("salir");
            _colTipo.HeaderText = resourceManager.GetString("tipo");
            resourceManager.EndPrefix();
        }
        #endregion

        /// <summary>
        /// Row item bound to the grid through the property names set in Init. MarcadoBorrar is the
        /// only value the user edits, through the one column not marked read-only.
        /// </summary>
        private class DispositivoCacheInfoItem
        {
            string _mac;
            string _nombre;
            DateTime _ultimaConexion;
            int _numeroEventos;
            int _numeroMensajes;
            bool _posicionado;
            bool _marcadoBorrar;
            DeviceType _tipo;

            public string MAC
            {
                get { return _mac; }
                set { _mac = value; }
            }

            public string Nombre
            {
                get { return _nombre; }
                set { _nombre = value; }
            }

            public DateTime UltimaConexion
            {
                get { return _ultimaConexion; }
                set { _ultimaConexion = value; }
            }

            public int NumeroEventos
            {
                get { return _numeroEventos; }
                set { _numeroEventos = value; }
            }

            public int NumeroMensajes
            {
                get { return _numeroMensajes; }
                set { _numeroMensajes = value; }
            }

            public bool Posicionado
            {
                get { return _posicionado; }
                set { _posicionado = value; }
            }
            public bool MarcadoBorrar
            {
                get { return _marcadoBorrar; }
                set { _marcadoBorrar = value; }
            }
            public DeviceType Tipo
            {
                get { return _tipo; }
                set { _tipo = value; }
            }
            public DispositivoCacheInfoItem() { }
        }
    }
}
