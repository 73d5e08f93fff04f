/*
 * Edits how one player follows a sound-level meter: the chosen meter with its live reading, a list
 * of dB to volume points, four per-action volumes, four dB limits, two sensitivities and a
 * dynamic-mode flag. The controller loads and reads all of these through the view properties, and
 * each user edit calls its RefrescarCambios, while values set from code are not reported. Accept
 * first copies the text shown in every number box into its value, then calls the controller.
 * Choosing a meter clears the shown level and asks the controller for readings, which are handed
 * to the window's thread before they are displayed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.Model;
using Evbeto.AIP;

namespace AoComponents.Views
{
    /// <summary>
    /// Links a player to a sound-level meter: the meter (with its live level), the dB to volume
    /// points, the volume of each action, the dB limits, the sensitivities and the dynamic mode.
    /// </summary>
    public class ConfigurarReceptorSonometroDialog : DialogBase, IConfigurarReceptorSonometroView
    {
        /// <summary>
        /// Shows the player's name, set through NombreReceptor.
        /// </summary>
        private readonly Label _lbReceptor = new Label { AutoSize = true, Font = new Font(DefaultFont, FontStyle.Bold) };
        private readonly Label _lbSonometro = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        /// <summary>
        /// DropDownList allows only listed meters; each entry shows the device's Name property.
        /// </summary>
        private readonly ComboBox _cboxSonometros = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 220 };
        /// <summary>
        /// Shows the live level of the selected meter; it is emptied on every selection change.
        /// </summary>
        private readonly Label _lbNivel = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        // Points are added and removed through the buttons: Mono's grid crashes when a row typed in
        // its new-row line is committed to a bound list.
        private readonly DataGridView _gridValores = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                                                                        ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private readonly Button _btNuevoValor = new Button { AutoSize = true };
        private readonly Button _btBorrarValor = new Button { AutoSize = true };
        private readonly GroupBox _gboxValores = new GroupBox { Dock = DockStyle.Fill };
        private readonly GroupBox _gboxVolumenes = new GroupBox { Dock = DockStyle.Fill, AutoSize = true };
        private readonly GroupBox _gboxLimites = new GroupBox { Dock = DockStyle.Fill, AutoSize = true };
        private readonly CheckBox _chkModoDinamico = new CheckBox { AutoSize = true };
        private readonly Button _btAceptar = new Button { AutoSize = true, Enabled = false };
        private readonly Button _btCancelar = new Button { AutoSize = true };
        /// <summary>
        /// Puts the error icon next to the meter list; it is not one of the dialog's Controls, so
        /// Dispose releases it explicitly.
        /// </summary>
        private readonly ErrorProvider _errorSonometro = new ErrorProvider();
        /// <summary>
        /// Bound to the grid and handed out unchanged through Valores, so points added or removed
        /// by the controller or the buttons show in the grid at once.
        /// </summary>
        private readonly BindingList<DBVolumenModel> _valores = new BindingList<DBVolumenModel>();
        /// <summary>
        /// Pairs each row label with its resource key; Fila fills it during construction and
        /// LoadCultureResources sets every label's text from it.
        /// </summary>
        private readonly List<KeyValuePair<string, Label>> _etiquetas = new List<KeyValuePair<string, Label>>();
        private readonly VolumenControl _volumenGeneral = new VolumenControl();
        private readonly VolumenControl _volumenMensajes = new VolumenControl();
        private readonly VolumenControl _volumenEventos = new VolumenControl();
        private readonly VolumenControl _volumenVoip = new VolumenControl();
        /// <summary>
        /// With the default minimum of 0 and a maximum of ushort.MaxValue (65535), the (ushort)
        /// casts in the limit getters always fit.
        /// </summary>
        private readonly NumericUpDown _nudLimiteMusicaFondo = NuevoNumerico(ushort.MaxValue);
        private readonly NumericUpDown _nudLimiteMensajes = NuevoNumerico(ushort.MaxValue);
        private readonly NumericUpDown _nudLimiteEventos = NuevoNumerico(ushort.MaxValue);
        private readonly NumericUpDown _nudLimiteVoip = NuevoNumerico(ushort.MaxValue);
        /// <summary>
        /// Sensitivities range from 0 to 100; the setters clamp larger incoming values to 100.
        /// </summary>
        private readonly NumericUpDown _nudSensibilidadAutoAjuste = NuevoNumerico(100);
        private readonly NumericUpDown _nudSensibilidadLimitador = NuevoNumerico(100);
        /// <summary>
        /// Every number box in one array, used both for Accept's text re-read and for hooking
        /// ValueChanged.
        /// </summary>
        private readonly NumericUpDown[] _numericos;
        /// <summary>
        /// Empty rather than null until the controller sets the meter list.
        /// </summary>
        private Dispositivo[] _sonometros = new Dispositivo[0];

        public ConfigurarReceptorSonometroDialog()
        {
            // The dB header is fixed text; the volume column gets a Name so LoadCultureResources
            // can find it and set a translated header.
            _gridValores.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DBVolumenModel.DBs), HeaderText = "dB" });
            _gridValores.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DBVolumenModel.Volumen), Name = "Volumen" });
            _gridValores.DataSource = _valores;
            _gboxValores.Controls.Add(_gridValores);
            var botonesValores = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            botonesValores.Controls.AddRange(new Control[] { _btNuevoValor, _btBorrarValor });
            _gboxValores.Controls.Add(botonesValores);

            var sonometro = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            sonometro.Controls.AddRange(new Control[] { _lbSonometro, _cboxSonometros, _lbNivel });
            // Each Fila call registers its label for translation, and Tabla stacks the rows in the
            // order given.
            _gboxVolumenes.Controls.Add(Tabla(
                Fila("configuraciondispositivofrm._lbvolumengeneral.text", _volumenGeneral),
                Fila("configuraciondispositivofrm._lbvolumenmensajes.text", _volumenMensajes),
                Fila("configuraciondispositivofrm._lbvolumeneventos.text", _volumenEventos),
                Fila("configuraciondispositivofrm._lbvolumenvoz.text", _volumenVoip)));
            _gboxLimites.Controls.Add(Tabla(
                Fila("common.musicafondo", _nudLimiteMusicaFondo),
                Fila("common.mensajes", _nudLimiteMensajes),
                Fila("common.eventos", _nudLimiteEventos),
                Fila("configuraciondispositivofrm._lbvolumenvoz.text", _nudLimiteVoip)));
            var sensibilidades = Tabla(
                Fila("configurarreceptorsonometro.sensibilidadautoajuste.text", _nudSensibilidadAutoAjuste),
                Fila("configurarreceptorsonometro.sensibilidadlimitador.text", _nudSensibilidadLimitador));
            // Tabla gives this table one row more than its two rows, so the checkbox takes the
            // spare row 2 under the labels.
            sensibilidades.Controls.Add(_chkModoDinamico, 0, 2);

            // A 2x2 grid: the points group spans both rows of the left half, volumes sit top right
            // and limits bottom right.
            var cuerpo = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            cuerpo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            cuerpo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            cuerpo.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            cuerpo.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            cuerpo.Controls.Add(_gboxValores, 0, 0);
            cuerpo.SetRowSpan(_gboxValores, 2);
            cuerpo.Controls.Add(_gboxVolumenes, 1, 0);
            cuerpo.Controls.Add(_gboxLimites, 1, 1);

            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            botones.Controls.Add(_btCancelar);
            botones.Controls.Add(_btAceptar);
            // Tabla made the table Fill; it is switched to Bottom so it sits as a strip above the
            // buttons.
            sensibilidades.Dock = DockStyle.Bottom;
            // Docking runs from the last added control: the buttons take the bottom, the
            // sensitivities sit above them, the player's name takes the top with the meter row
            // under it, and the body fills the rest.
            Controls.Add(cuerpo);
            Controls.Add(sonometro);
            Controls.Add(_lbReceptor);
            Controls.Add(sensibilidades);
            Controls.Add(botones);
            _lbReceptor.Dock = DockStyle.Top;

            Padding = new Padding(8);
            ClientSize = new Size(640, 520);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The error icon is placed relative to this dialog.
            _errorSonometro.ContainerControl = this;

            // Only edits made by the user, not the values the controller loads, count as changes.
            _btAceptar.Click += (s, e) =>
            {
                // Mono's number box misses a typed edit that is the first since its text was last
                // set (the change goes unnoticed), so the text it shows is what is accepted.
                foreach (var control in _numericos)
                    if (decimal.TryParse(control.Text, out var valor)) control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, valor));
                // Runs after the loop so the controller reads the corrected values: a volume box
                // showing 250 is set to 200, one showing -5 to 0, and text that does not parse
                // leaves the value as it was.
                Controller.Aceptar();
            };
            _btCancelar.Click += (s, e) => Controller.Cancelar();
            // SelectionChangeCommitted fires only on a user choice, not when SonometroSeleccionado
            // sets the selection, so only user choices report a change.
            _cboxSonometros.SelectionChangeCommitted += (s, e) =>
            {
                OnSonometroSeleccionadoChanged();
                RefrescarCambios();
            };
            _btNuevoValor.Click += (s, e) => NuevoValor();
            _btBorrarValor.Click += (s, e) =>
            {
                // Nothing happens when no row is current or its item is not a point; a change is
                // reported only when the point was actually removed.
                if (_gridValores.CurrentRow?.DataBoundItem is DBVolumenModel valor && _valores.Remove(valor))
                    RefrescarCambios();
            };
            // Assigned after the Accept handler is created; the handler reads the field only when
            // clicked, by which time the array is filled.
            _numericos = new NumericUpDown[] { _volumenGeneral, _volumenMensajes, _volumenEventos, _volumenVoip,
                _nudLimiteMusicaFondo, _nudLimiteMensajes, _nudLimiteEventos, _nudLimiteVoip,
                _nudSensibilidadAutoAjuste, _nudSensibilidadLimitador };
            foreach (var control in _numericos)
                control.ValueChanged += (s, e) => { if (((Control)s).ContainsFocus) RefrescarCambios(); };
            // Click rather than CheckedChanged, so setting ModoDinamico from code reports nothing.
            _chkModoDinamico.Click += (s, e) => RefrescarCambios();
        }

        /// <summary>
        /// Null without a controller; RefrescarCambios and the meter feed use ?., but the Accept
        /// and Cancel handlers call it directly.
        /// </summary>
        public ConfigurarReceptorSonometroController Controller => InnerController as ConfigurarReceptorSonometroController;

        public Dispositivo[] Sonometros
        {
            get { return _sonometros; }
            set
            {
                // A null list becomes empty, and the combo's items are replaced by the new meters.
                _sonometros = value ?? new Dispositivo[0];
                _cboxSonometros.Items.Clear();
                _cboxSonometros.Items.AddRange(_sonometros);
            }
        }

        public Dispositivo SonometroSeleccionado
        {
            // Null when no meter is selected.
            get { return _cboxSonometros.SelectedItem as Dispositivo; }
            set
            {
                // Setting the selection from code raises no SelectionChangeCommitted, so the level
                // feed is restarted here directly and no change is reported.
                _cboxSonometros.SelectedItem = value;
                OnSonometroSeleccionadoChanged();
            }
        }

        /// <summary>
        /// The bound list itself, so the controller reads and edits the points in place.
        /// </summary>
        public IList<DBVolumenModel> Valores => _valores;

        public string NombreReceptor
        {
            set { _lbReceptor.Text = value; }
        }

        public bool CanChangeSplDevice
        {
            set { _cboxSonometros.Enabled = value; }
        }

        public bool PuedeAceptar
        {
            set { _btAceptar.Enabled = value; }
        }

        public bool ErrorSonometroNoEncontrado
        {
            // True shows the translated message next to the meter list; false passes null, which
            // clears the icon.
            set { _errorSonometro.SetError(_cboxSonometros, value ? GetString("configuraciondispositivofrm.error.nosplseleccionado") : null); }
        }

        /// <summary>
        /// Each action volume is read and written through its VolumenControl, which keeps fixed and
        /// factor volumes apart.
        /// </summary>
        public AudioVolume VolumenGeneral { get { return _volumenGeneral.Volumen; } set { _volumenGeneral.Volumen = value; } }
        public AudioVolume VolumenMensajes { get { return _volumenMensajes.Volumen; } set { _volumenMensajes.Volumen = value; } }
        public AudioVolume VolumenEventos { get { return _volumenEventos.Volumen; } set { _volumenEventos.Volumen = value; } }
        public AudioVolume VolumenVoip { get { return _volumenVoip.Volumen; } set { _volumenVoip.Volumen = value; } }

        /// <summary>
        /// The getters cast the box value straight to ushort; the box's 0 to 65535 range keeps that
        /// in bounds.
        /// </summary>
        public ushort LimiteBDsMusicaFondo { get { return (ushort)_nudLimiteMusicaFondo.Value; } set { _nudLimiteMusicaFondo.Value = value; } }
        public ushort LimiteBDsMensajes { get { return (ushort)_nudLimiteMensajes.Value; } set { _nudLimiteMensajes.Value = value; } }
        public ushort LimiteBDsEventos { get { return (ushort)_nudLimiteEventos.Value; } set { _nudLimiteEventos.Value = value; } }
        public ushort LimiteBDsVoip { get { return (ushort)_nudLimiteVoip.Value; } set { _nudLimiteVoip.Value = value; } }

        /// <summary>
        /// The setter clamps to the box maximum: 250 is shown as 100, and the getter then returns
        /// 100.
        /// </summary>
        public uint SensibilidadAutoAjuste
        {
            get { return (uint)_nudSensibilidadAutoAjuste.Value; }
            set { _nudSensibilidadAutoAjuste.Value = Math.Min(value, _nudSensibilidadAutoAjuste.Maximum); }
        }

        public uint SensibilidadLimitador
        {
            get { return (uint)_nudSensibilidadLimitador.Value; }
            set { _nudSensibilidadLimitador.Value = Math.Min(value, _nudSensibilidadLimitador.Maximum); }
        }

        public bool ModoDinamico
        {
            get { return _chkModoDinamico.Checked; }
            set { _chkModoDinamico.Checked = value; }
        }

        /// <summary>
        /// The ?. lets edits made before a controller is attached pass silently.
        /// </summary>
        private void RefrescarCambios()
        {
            Controller?.RefrescarCambios();
        }

        /// <summary>
        /// A new dB to volume point; a level the list already has is refused by the point's dialog.
        /// </summary>
        private void NuevoValor()
        {
            // The validator is false for a level equal to any existing point's DBs: with points at
            // 60 and 70 dB, 70 gives false and 65 gives true.
            using (var dialogo = new NuevaRelacionDBVolumenDialog { DBsValidator = dbs => _valores.All(v => v.DBs != dbs) })
            {
                // A cancelled dialog leaves the list untouched and reports no change.
                if (dialogo.ShowDialog(this) != DialogResult.OK)
                    return;
                // Added to the bound list, so the grid shows the new row straight away.
                _valores.Add(new DBVolumenModel { DBs = dialogo.DBs, Volumen = dialogo.Volumen });
                RefrescarCambios();
            }
        }

        private void OnSonometroSeleccionadoChanged()
        {
            // The previous meter's reading is cleared so it is not shown against the new one.
            _lbNivel.Text = "";
            // The error is cleared once a meter is chosen; choosing nothing leaves it as it was.
            if (SonometroSeleccionado != null)
                ErrorSonometroNoEncontrado = false;
            // The level arrives on the device's thread; it is shown on the window's.
            Controller?.NotificarValorSonometro(SonometroSeleccionado, nivel =>
            {
                // BeginInvoke needs a live window handle, so readings that arrive before the
                // handle exists or after disposal are dropped; the #0 format shows whole numbers,
                // so 63.6 reads as 64 dB.
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke((Action)(() => _lbNivel.Text = $"{nivel:#0} dB"));
            });
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            // The title reuses a button label with its trailing dots removed.
            Text = GetString("configuraciondispositivofrm._btconfigurarsonometro.text").TrimEnd('.');
            _lbSonometro.Text = GetString("configurarreceptorsonometro.sonometro.text");
            _gboxValores.Text = GetString("configurarreceptorsonometro.valores.text");
            // The column is found by the Name given in the constructor.
            _gridValores.Columns["Volumen"].HeaderText = GetString("common.volumen");
            _btNuevoValor.Text = GetString("common.nuevo");
            _btBorrarValor.Text = GetString("common.borrar");
            _gboxVolumenes.Text = GetString("configuracionreceptorsonometro._gboxvolumenesporaccion.text");
            _gboxLimites.Text = GetString("configurarreceptorsonometro.limitesdbs.text");
            _chkModoDinamico.Text = GetString("configurarreceptorsonometro.mododinamico.text");
            // One loop sets the text of every label Fila created.
            foreach (var etiqueta in _etiquetas)
                etiqueta.Value.Text = GetString(etiqueta.Key);
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
        }

        /// <summary>
        /// The error provider is released with the dialog, before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _errorSonometro.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum stays at its default of 0; only the maximum and width differ between boxes.
        /// </summary>
        private static NumericUpDown NuevoNumerico(decimal maximo) => new NumericUpDown { Maximum = maximo, Width = 80 };

        /// <summary>
        /// Records the label with its key so its text can be set now and again whenever the culture
        /// is reloaded.
        /// </summary>
        private KeyValuePair<Label, Control> Fila(string clave, Control control)
        {
            var etiqueta = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
            _etiquetas.Add(new KeyValuePair<string, Label>(clave, etiqueta));
            return new KeyValuePair<Label, Control>(etiqueta, control);
        }

        /// <summary>
        /// Each pair becomes one row, label in column 0 and control in column 1; RowCount keeps one
        /// spare row, so four pairs give five rows.
        /// </summary>
        private static TableLayoutPanel Tabla(params KeyValuePair<Label, Control>[] filas)
        {
            var tabla = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = filas.Length + 1, AutoSize = true };
            for (var i = 0; i < filas.Length; i++)
            {
                tabla.Controls.Add(filas[i].Key, 0, i);
                tabla.Controls.Add(filas[i].Value, 1, i);
            }
            return tabla;
        }

        /// <summary>
        /// One action volume: a fixed value in device units, or a factor shown as a percentage.
        /// An edit keeps the kind of volume it was given.
        /// </summary>
        private class VolumenControl : NumericUpDown
        {
            /// <summary>
            /// Starts as a factor of 1, so an unset box reads as 100%.
            /// </summary>
            private AudioVolume _volumen = AudioVolume.FromFactor(1f);

            public VolumenControl()
            {
                // 200 allows factors up to 2.0 shown as 200%, or fixed values up to 200.
                Maximum = 200;
                Width = 80;
            }

            public AudioVolume Volumen
            {
                get
                {
                    // A not-applicable volume is returned as given, whatever the box shows.
                    if (_volumen.IsNotApplicable())
                        return _volumen;
                    // The stored volume decides the kind: fixed returns the box value as a whole
                    // number, and a factor divides by 100, so 75 becomes 0.75.
                    return _volumen.IsFixed ? AudioVolume.FromFixed((int)Value) : AudioVolume.FromFactor((float)Value / 100f);
                }
                set
                {
                    // Null is stored as NotApplicable, so the getter returns not-applicable for
                    // it.
                    _volumen = value ?? AudioVolume.NotApplicable;
                    // A factor is shown as a percentage and clamped to the box range: 1.25 shows
                    // 125, 3.0 shows 200, and a fixed -10 shows 0.
                    Value = Math.Max(Minimum, Math.Min(Maximum, _volumen.IsFixed ? _volumen.FixedValue : (decimal)Math.Round(_volumen.Factor * 100f)));
                }
            }
        }
    }
}
