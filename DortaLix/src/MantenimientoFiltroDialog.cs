/*
 * A modal Windows Forms dialog that edits device filter criteria held in the public Opciones
 * object. The constructor builds the controls, sets Opciones to its empty defaults and then calls
 * Init, which loads localized texts and the device-type list, wires the handlers and clears the
 * form. OnShown copies Opciones into the controls each time the dialog is shown. The filter button
 * copies the controls back into Opciones through AplicarCambios and closes with OK, so cancelling
 * leaves Opciones as it was. The date radio buttons and the calendar keep each other in step, and
 * _ignorarEventosUltimaConexion stops each sync method from setting off the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using AoComponents.Helpers;
using AoComponents.UI.Legacy;
using Evbeto.AIP;

namespace DortaLix {
    public class MantenimientoFiltroDialog: Form, ICulturizable {
        /// <summary>
        /// Plain data holder for one filter. An empty string, an empty Tipos array and
        /// UltimaConexion equal to DateTime.MaxValue each mean that criterion is off, which is
        /// exactly what OpcionesVacias tests for.
        /// </summary>
        public class OpcionesFiltrado {
            public string                                               PatronNombre;
            public string                                               PatronMac;
            public DeviceType[]                                         Tipos;
            public bool                                                 SinEventos;
            public bool                                                 SinMensajes;
            public bool                                                 NoPosicionado;
            /// <summary>
            /// DateTime.MaxValue is the sentinel for "no last-connection filter"; any other value
            /// is the date taken from the calendar.
            /// </summary>
            public DateTime                                             UltimaConexion;
        }

        private GroupBox                                                _gboxUltimaConexion;
        private Panel                                                   panel2;
        private RadioButton                                             _opPersonalizado;
        private RadioButton                                             _opTresMeses;
        private RadioButton                                             _opUnMes;
        private RadioButton                                             _opUnaSemana;
        private RadioButton                                             _opUnDia;
        private RadioButton                                             _opNada;
        private MonthCalendar                                           _dpicker;
        private GroupBox                                                _gboxDetalles;
        private Label                                                   _lbNombre;
        private TextBox                                                 _txNombre;
        private Label                                                   _lbTipo;
        private Label                                                   _lbUsos;
        private Panel                                                   panel1;
        private CheckBox                                                _chkSinMensajes;
        private CheckBox                                                _chkSinEventos;
        private CheckBox                                                _chkNoPosicionado;
        private CheckedListBox                                          _chklistTipos;
        private Label                                                   _lbMac;
        private TextBox                                                 _txMac;
        private Button                                                  _btCancelar;
        private Button                                                  _btAceptar;
        private Button                                                  _btLimpiar;
        private Container                                               components;

        /// <summary>
        /// Callers may preset this before showing the dialog, because OnShown reads it into the
        /// controls; it changes only when the filter button runs AplicarCambios.
        /// </summary>
        public  OpcionesFiltrado                                        Opciones;
        /// <summary>
        /// Rebuilt by CargarIdiomaActual in the same order as the checklist items, so
        /// LimpiarFormulario can use its Count as the index range into _chklistTipos.
        /// </summary>
        public  List<BindableValue<DeviceType>>                           _dsTipos;

        /// <summary>
        /// Re-entrancy guard: while one sync method is changing the radio buttons or the calendar,
        /// this is true, so the handlers those changes raise return at once instead of looping.
        /// </summary>
        public  bool                                                    _ignorarEventosUltimaConexion;

        /// <summary>
        /// InitializeComponent must run first because Init and every later step touch the controls;
        /// the defaults given to Opciones are the ones OpcionesVacias treats as empty.
        /// </summary>
        public MantenimientoFiltroDialog() {
            InitializeComponent();

            Opciones = new OpcionesFiltrado();
            Opciones.NoPosicionado = false;
            Opciones.SinMensajes = false;
            Opciones.SinEventos = false;
            Opciones.PatronMac = "";
            Opciones.PatronNombre = "";
            Opciones.Tipos = new DeviceType[] {};
            Opciones.UltimaConexion = DateTime.MaxValue;

            Init();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout. The texts set here are placeholder keys that CargarIdiomaActual
        /// replaces. _txMac is capped at 12 characters. _btAceptar has no DialogResult, so its
        /// click handler sets one, while _btCancelar carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent() {
            this._gboxUltimaConexion = new GroupBox();
            this.panel2 = new Panel();
            this._opPersonalizado = new RadioButton();
            this._opTresMeses = new RadioButton();
            this._opUnMes = new RadioButton();
            this._opUnaSemana = new RadioButton();
            this._opUnDia = new RadioButton();
            this._opNada = new RadioButton();
            this._dpicker = new MonthCalendar();
            this._gboxDetalles = new GroupBox();
            this._lbMac = new Label();
            this._txMac = new TextBox();
            this._lbNombre = new Label();
            this._txNombre = new TextBox();
            this._lbTipo = new Label();
            this._lbUsos = new Label();
            this.panel1 = new Panel();
            this._chkSinMensajes = new CheckBox();
            this._chkSinEventos = new CheckBox();
            this._chkNoPosicionado = new CheckBox();
            this._chklistTipos = new CheckedListBox();
            this._btCancelar = new Button();
            this._btAceptar = new Button();
            this._btLimpiar = new Button();
            this._gboxUltimaConexion.SuspendLayout();
            this.panel2.SuspendLayout();
            this._gboxDetalles.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // _gboxUltimaConexion
            //
            this._gboxUltimaConexion.Controls.Add(this.panel2);
            this._gboxUltimaConexion.Controls.Add(this._dpicker);
            this._gboxUltimaConexion.Location = new Point(12, 12);
            this._gboxUltimaConexion.Name = "_gboxUltimaConexion";
            this._gboxUltimaConexion.Size = new Size(432, 190);
            this._gboxUltimaConexion.TabIndex = 0;
            this._gboxUltimaConexion.TabStop = false;
            this._gboxUltimaConexion.Text = "_FECHA ULTIMA_CONEXION_";
            //
            // panel2
            //
            this.panel2.Controls.Add(this._opPersonalizado);
            this.panel2.Controls.Add(this._opTresMeses);
            this.panel2.Controls.Add(this._opUnMes);
            this.panel2.Controls.Add(this._opUnaSemana);
            this.panel2.Controls.Add(this._opUnDia);
            this.panel2.Controls.Add(this._opNada);
            this.panel2.Location = new Point(9, 19);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(170, 162);
            this.panel2.TabIndex = 1;
            //
            // _opPersonalizado
            //
            this._opPersonalizado.AutoSize = true;
            this._opPersonalizado.Location = new Point(10, 127);
            this._opPersonalizado.Name = "_opPersonalizado";
            this._opPersonalizado.Size = new Size(128, 17);
            this._opPersonalizado.TabIndex = 5;
            this._opPersonalizado.Text = "_PERSONALIZADO_";
            this._opPersonalizado.UseVisualStyleBackColor = true;
            //
            // _opTresMeses
            //
            this._opTresMeses.AutoSize = true;
            this._opTresMeses.Location = new Point(10, 104);
            this._opTresMeses.Name = "_opTresMeses";
            this._opTresMeses.Size = new Size(103, 17);
            this._opTresMeses.TabIndex = 4;
            this._opTresMeses.Text = "_TRES_MESES";
            this._opTresMeses.UseVisualStyleBackColor = true;
            //
            // _opUnMes
            //
            this._opUnMes.AutoSize = true;
            this._opUnMes.Location = new Point(10, 81);
            this._opUnMes.Name = "_opUnMes";
            this._opUnMes.Size = new Size(82, 17);
            this._opUnMes.TabIndex = 3;
            this._opUnMes.Text = "_UN_MES_";
            this._opUnMes.UseVisualStyleBackColor = true;
            //
            // _opUnaSemana
            //
            this._opUnaSemana.AutoSize = true;
            this._opUnaSemana.Location = new Point(10, 58);
            this._opUnaSemana.Name = "_opUnaSemana";
            this._opUnaSemana.Size = new Size(111, 17);
            this._opUnaSemana.TabIndex = 2;
            this._opUnaSemana.Text = "_UNA_SEMANA_";
            this._opUnaSemana.UseVisualStyleBackColor = true;
            //
            // _opUnDia
            //
            this._opUnDia.AutoSize = true;
            this._opUnDia.Location = new Point(10, 35);
            this._opUnDia.Name = "_opUnDia";
            this._opUnDia.Size = new Size(77, 17);
            this._opUnDia.TabIndex = 1;
            this._opUnDia.Text = "_UN_DIA_";
            this._opUnDia.UseVisualStyleBackColor = true;
            //
            // _opNada
            //
            this._opNada.AutoSize = true;
            this._opNada.Checked = true;
            this._opNada.Location = new Point(10, 12);
            this._opNada.Name = "_opNada";
            this._opNada.Size = new Size(68, 17);
            this._opNada.TabIndex = 0;
            this._opNada.TabStop = true;
            this._opNada.Text = "_TODO_";
            this._opNada.UseVisualStyleBackColor = true;
            //
            // _dpicker
            //
            this._dpicker.Location = new Point(191, 19);
            this._dpicker.Name = "_dpicker";
            this._dpicker.TabIndex = 0;
            //
            // _gboxDetalles
            //
            this._gboxDetalles.Controls.Add(this._lbMac);
            this._gboxDetalles.Controls.Add(this._txMac);
            this._gboxDetalles.Controls.Add(this._lbNombre);
            this._gboxDetalles.Controls.Add(this._txNombre);
            this._gboxDetalles.Controls.Add(this._lbTipo);
            this._gboxDetalles.Controls.Add(this._lbUsos);
            this._gboxDetalles.Controls.Add(this.panel1);
            this._gboxDetalles.Controls.Add(this._chklistTipos);
            this._gboxDetalles.Location = new Point(12, 208);
            this._gboxDetalles.Name = "_gboxDetalles";
            this._gboxDetalles.Size = new Size(432, 202);
            this._gboxDetalles.TabIndex = 1;
            this._gboxDetalles.TabStop = false;
            this._gboxDetalles.Text = "_DETALLES_";
            //
            // _lbMac
            //
            this._lbMac.AutoSize = true;
            this._lbMac.Location = new Point(223, 31);
            this._lbMac.Name = "_lbMac";
            this._lbMac.Size = new Size(103, 13);
            this._lbMac.TabIndex = 9;
            this._lbMac.Text = "_MAC_CONTIENE_";
            //
            // _txMac
            //
            this._txMac.Location = new Point(226, 47);
            this._txMac.MaxLength = 12;
            this._txMac.Name = "_txMac";
            this._txMac.Size = new Size(197, 20);
            this._txMac.TabIndex = 8;
            //
            // _lbNombre
            //
            this._lbNombre.AutoSize = true;
            this._lbNombre.Location = new Point(6, 31);
            this._lbNombre.Name = "_lbNombre";
            this._lbNombre.Size = new Size(127, 13);
            this._lbNombre.TabIndex = 7;
            this._lbNombre.Text = "_NOMBRE_CONTIENE_";
            //
            // _txNombre
            //
            this._txNombre.Location = new Point(9, 47);
            this._txNombre.Name = "_txNombre";
            this._txNombre.Size = new Size(197, 20);
            this._txNombre.TabIndex = 6;
            //
            // _lbTipo
            //
            this._lbTipo.AutoSize = true;
            this._lbTipo.Location = new Point(223, 74);
            this._lbTipo.Name = "_lbTipo";
            this._lbTipo.Size = new Size(44, 13);
            this._lbTipo.TabIndex = 5;
            this._lbTipo.Text = "_TIPO_";
            //
            // _lbUsos
            //
            this._lbUsos.AutoSize = true;
            this._lbUsos.Location = new Point(6, 73);
            this._lbUsos.Name = "_lbUsos";
            this._lbUsos.Size = new Size(49, 13);
            this._lbUsos.TabIndex = 4;
            this._lbUsos.Text = "_USOS_";
            //
            // panel1
            //
            this.panel1.Controls.Add(this._chkSinMensajes);
            this.panel1.Controls.Add(this._chkSinEventos);
            this.panel1.Controls.Add(this._chkNoPosicionado);
            this.panel1.Location = new Point(6, 89);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(200, 100);
            this.panel1.TabIndex = 3;
            //
            // _chkSinMensajes
            //
            this._chkSinMensajes.AutoSize = true;
            this._chkSinMensajes.Location = new Point(13, 3);
            this._chkSinMensajes.Name = "_chkSinMensajes";
            this._chkSinMensajes.Size = new Size(119, 17);
            this._chkSinMensajes.TabIndex = 0;
            this._chkSinMensajes.Text = "_SIN_MENSAJES_";
            this._chkSinMensajes.UseVisualStyleBackColor = true;
            //
            // _chkSinEventos
            //
            this._chkSinEventos.AutoSize = true;
            this._chkSinEventos.Location = new Point(13, 36);
            this._chkSinEventos.Name = "_chkSinEventos";
            this._chkSinEventos.Size = new Size(113, 17);
            this._chkSinEventos.TabIndex = 1;
            this._chkSinEventos.Text = "_SIN_EVENTOS_";
            this._chkSinEventos.UseVisualStyleBackColor = true;
            //
            // _chkNoPosicionado
            //
            this._chkNoPosicionado.AutoSize = true;
            this._chkNoPosicionado.Location = new Point(13, 71);
            this._chkNoPosicionado.Name = "_chkNoPosicionado";
            this._chkNoPosicionado.Size = new Size(169, 17);
            this._chkNoPosicionado.TabIndex = 2;
            this._chkNoPosicionado.Text = "_SIN_POSICION_EN_AREA_";
            this._chkNoPosicionado.UseVisualStyleBackColor = true;
            //
            // _chklistTipos
            //
            this._chklistTipos.FormattingEnabled = true;
            this._chklistTipos.Location = new Point(226, 90);
            this._chklistTipos.Name = "_chklistTipos";
            this._chklistTipos.Size = new Size(200, 94);
            this._chklistTipos.TabIndex = 2;
            //
            // _btCancelar
            //
            this._btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btCancelar.DialogResult = DialogResult.Cancel;
            this._btCancelar.Location = new Point(365, 426);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new Size(75, 23);
            this._btCancelar.TabIndex = 2;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;
            //
            // _btAceptar
            //
            this._btAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btAceptar.Location = new Point(284, 426);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new Size(75, 23);
            this._btAceptar.TabIndex = 3;
            this._btAceptar.Text = "_FILTRAR_";
            this._btAceptar.UseVisualStyleBackColor = true;
            //
            // _btLimpiar
            //
            this._btLimpiar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._btLimpiar.Location = new Point(12, 426);
            this._btLimpiar.Name = "_btLimpiar";
            this._btLimpiar.Size = new Size(75, 23);
            this._btLimpiar.TabIndex = 4;
            this._btLimpiar.Text = "_LIMPIAR_";
            this._btLimpiar.UseVisualStyleBackColor = true;
            //
            // MantenimientoFiltroDialog
            //
            this.AcceptButton = this._btAceptar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._btCancelar;
            this.ClientSize = new Size(452, 461);
            this.Controls.Add(this._btLimpiar);
            this.Controls.Add(this._btAceptar);
            this.Controls.Add(this._btCancelar);
            this.Controls.Add(this._gboxDetalles);
            this.Controls.Add(this._gboxUltimaConexion);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MantenimientoFiltroLannetor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "_FILTRADO_DISPOSITIVOS_CACHE_";
            this._gboxUltimaConexion.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this._gboxDetalles.ResumeLayout(false);
            this._gboxDetalles.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True only when every criterion is at its off value; a null pattern also counts as empty,
        /// but Tipos must not be null because its Length is read.
        /// </summary>
        public bool OpcionesVacias {
            get {
                return (
                    (!Opciones.NoPosicionado &&
                     !Opciones.SinMensajes &&
                     !Opciones.SinEventos) &&
                    (Opciones.UltimaConexion == DateTime.MaxValue) &&
                    String.IsNullOrEmpty(Opciones.PatronMac) &&
                    String.IsNullOrEmpty(Opciones.PatronNombre) &&
                    Opciones.Tipos.Length == 0
                );
            }
        }

        /// <summary>
        /// Builds one line per active criterion and joins them with Environment.NewLine, returning
        /// an empty string when none is active. For example, NoPosicionado set and PatronMac "0A1B"
        /// give the two lines "_NO_POSICIONADOS_" and "_MAC_CONTIENE_ 0A1B".
        /// </summary>
        public string Descripcion {
            get {
                List<string>            dsOpciones = new List<string>();

                if (Opciones.UltimaConexion != DateTime.MaxValue) {
                    // The date is formatted with String.Format's default DateTime format for the
                    // current culture.
                    dsOpciones.Add(String.Format(
                        "_ULTIMA_CONEXION_ANTES_DE_ {0}",
                        Opciones.UltimaConexion
                    ));
                }
                if (Opciones.NoPosicionado)
                    dsOpciones.Add("_NO_POSICIONADOS_");
                if (Opciones.SinEventos)
                    dsOpciones.Add("_SIN_EVENTOS_");
                if (Opciones.SinMensajes)
                    dsOpciones.Add("_SIN_MENSAJES_");
                if (!String.IsNullOrEmpty(Opciones.PatronMac)) {
                    dsOpciones.Add(String.Format(
                        "_MAC_CONTIENE_ {0}",
                        Opciones.PatronMac
                    ));
                }
                if (!String.IsNullOrEmpty(Opciones.PatronNombre)) {
                    dsOpciones.Add(String.Format(
                        "_NOMBRE_CONTIENE_ {0}",
                        Opciones.PatronNombre
                    ));
                }
                // Only the fact that a type filter exists is reported; the chosen types are not
                // listed.
                if (Opciones.Tipos.Length > 0) {
                    dsOpciones.Add("_FILTRADO_POR_TIPO_DISPOSITIVO_");
                }

                if (dsOpciones.Count == 0)
                    return String.Empty;

                return String.Join(Environment.NewLine, dsOpciones);
            }
        }

        protected void Init() {
            // Must come before LimpiarFormulario, because it creates _dsTipos and fills the
            // checklist that the clearing loop walks; before it runs, _dsTipos is null.
            CargarIdiomaActual();

            DateTime                n0 = DateTime.Today;

            // Future dates cannot be picked, so a custom last-connection date is always today or
            // earlier.
            _dpicker.MaxDate = n0;

            _opNada.CheckedChanged += _opUltimaConexion_CheckedChanged;
            _opUnDia.CheckedChanged += _opUltimaConexion_CheckedChanged;
            _opUnaSemana.CheckedChanged += _opUltimaConexion_CheckedChanged;
            _opUnMes.CheckedChanged += _opUltimaConexion_CheckedChanged;
            _opTresMeses.CheckedChanged += _opUltimaConexion_CheckedChanged;
            _opPersonalizado.CheckedChanged += _opUltimaConexion_CheckedChanged;
            _dpicker.DateSelected += _dpicker_DateSelected;
            _txMac.KeyPress += _txMac_KeyPress;
            _btCancelar.Click += _btCancelar_Click;
            _btAceptar.Click += _btAceptar_Click;
            _btLimpiar.Click += _btLimpiar_Click;
            // Runs after the handlers are wired, so any radio change it makes goes through the
            // normal sync path.
            LimpiarFormulario();
        }

        /// <summary>
        /// Resets only the controls; Opciones keeps its values until the filter button applies the
        /// form.
        /// </summary>
        protected void LimpiarFormulario() {
            _opNada.Checked = true;
            _txNombre.Text = "";
            _txMac.Text = "";
            _chkSinEventos.Checked = false;
            _chkSinMensajes.Checked = false;
            _chkNoPosicionado.Checked = false;
            for (int i0 = 0; i0 < _dsTipos.Count; i0++) {
                _chklistTipos.SetItemChecked(
                    i0,
                    false
                );
            }
        }

        /// <summary>
        /// Moves the calendar to the preset date for the checked radio button. For example, if
        /// today is 15 March, one day gives 14 March, one week 8 March, one month 15 February and
        /// three months 15 December. Personalizado only enables the calendar and keeps its date. A
        /// radio switch raises CheckedChanged on both the old and the new button, so this can run
        /// twice; each run reads only the current state.
        /// </summary>
        protected void OnCambioOpcionUltimaConexion() {
            if (!_ignorarEventosUltimaConexion) {
                // Set before SetDate so that, if SetDate raises DateSelected,
                // OnCambioDiaUltimaConexion returns without touching the radio buttons.
                _ignorarEventosUltimaConexion = true;

                if (_opNada.Checked) {
                    _dpicker.Enabled = false;
                }
                else {
                    DateTime    n0;
                    DateTime    n1;
                    DateTime    n2;
                    DateTime    n3;

                    _dpicker.Enabled = true;
                    if (_opUnDia.Checked) {
                        n0 = DateTime.Today.AddDays(-1);
                        _dpicker.SetDate(n0);
                    }
                    else if (_opUnaSemana.Checked) {
                        n1 = DateTime.Today.AddDays(-7);
                        _dpicker.SetDate(n1);
                    }
                    else if (_opUnMes.Checked) {
                        n2 = DateTime.Today.AddMonths(-1);
                        _dpicker.SetDate(n2);
                    }
                    else if (_opTresMeses.Checked) {
                        n3 = DateTime.Today.AddMonths(-3);
                        _dpicker.SetDate(n3);
                    }
                }

                _ignorarEventosUltimaConexion = false;
            }
        }

        /// <summary>
        /// Inverse of OnCambioOpcionUltimaConexion: it checks the chosen day against each preset,
        /// in order, and falls back to Personalizado. Because AddMonths clamps to the month's end,
        /// on 31 March the one-month preset sets 28 February in a non-leap year, but 28 February
        /// plus one month is 28 March, so that date shows as Personalizado. The guard stops the
        /// radio CheckedChanged events from moving the calendar back.
        /// </summary>
        protected void OnCambioDiaUltimaConexion() {
            if (!_ignorarEventosUltimaConexion) {
                _ignorarEventosUltimaConexion = true;

                DateTime                n0 = _dpicker.SelectionStart.Date;
                DateTime                n1 = DateTime.Now.Date;

                if (n0.AddDays(1) == n1) {
                    _opUnDia.Checked = true;
                }
                else if (n0.AddDays(7) == n1) {
                    _opUnaSemana.Checked = true;
                }
                else if (n0.AddMonths(1) == n1) {
                    _opUnMes.Checked = true;
                }
                else if (n0.AddMonths(3) == n1) {
                    _opTresMeses.Checked = true;
                }
                else {
                    _opPersonalizado.Checked = true;
                }

                _ignorarEventosUltimaConexion = false;
            }
        }

        /// <summary>
        /// Copies every control into Opciones. When _opNada is checked the date becomes the
        /// MaxValue sentinel; otherwise the calendar's SelectionStart is stored.
        /// </summary>
        protected void AplicarCambios() {
            Opciones.PatronNombre = _txNombre.Text;
            Opciones.PatronMac = _txMac.Text;
            Opciones.SinEventos = _chkSinEventos.Checked;
            Opciones.SinMensajes = _chkSinMensajes.Checked;
            Opciones.NoPosicionado = _chkNoPosicionado.Checked;
            if (_opNada.Checked) {
                Opciones.UltimaConexion = DateTime.MaxValue;
            }
            else {
                Opciones.UltimaConexion = _dpicker.SelectionStart;
            }
            {
                List<DeviceType>    dsTipos = new List<DeviceType>();

                // CheckedItems holds the BindableValue objects added in CargarIdiomaActual, so the
                // cast in foreach holds.
                foreach (BindableValue<DeviceType> n0 in _chklistTipos.CheckedItems) {
                    dsTipos.Add(n0.Value);
                }
                // Tipos is replaced, not merged, and keeps the checklist's order.
                Opciones.Tipos = dsTipos.ToArray();
            }
        }

        #region Métodos sobrecargados de Form
        /// <summary>
        /// Reloads the controls from Opciones each time the dialog is shown, so reopening it shows
        /// the last applied filter rather than unapplied edits.
        /// </summary>
        protected override void OnShown(EventArgs e) {
            if (Opciones.UltimaConexion == DateTime.MaxValue) {
                _opNada.Checked = true;

                DateTime            n0 = DateTime.Today;

                _dpicker.SetDate(n0);
            }
            else {
                // This date need not match a preset, so the radio button is chosen from it below;
                // the flag check means SetDate only drives the radio buttons through DateSelected if
                // that event fires.
                _dpicker.SetDate(Opciones.UltimaConexion);
                // OnCambioDiaUltimaConexion never changes Enabled, so the calendar is enabled here
                // to match the non-empty date.
                _dpicker.Enabled = true;
                OnCambioDiaUltimaConexion();
            }
            _chkSinMensajes.Checked = Opciones.SinMensajes;
            _chkSinEventos.Checked = Opciones.SinEventos;
            _chkNoPosicionado.Checked = Opciones.NoPosicionado;
            _txMac.Text = Opciones.PatronMac;
            _txNombre.Text = Opciones.PatronNombre;
            // A type is checked exactly when its value occurs in Opciones.Tipos; values in Tipos
            // with no list item, such as the skipped Control type, are ignored.
            for (int i0 = 0; i0 < _chklistTipos.Items.Count; i0++) {
                BindableValue<DeviceType>    n3 = (BindableValue<DeviceType>)_chklistTipos.Items[i0];
                int                        n5 = Array.IndexOf(
                    Opciones.Tipos,
                    n3.Value
                );

                _chklistTipos.SetItemChecked(
                    i0,
                    (n5 >= 0)
                );
            }
            base.OnShown(e);
        }
        #endregion

        #region Eventos de UI
        protected void _opUltimaConexion_CheckedChanged(object sender, EventArgs e) {
            OnCambioOpcionUltimaConexion();
        }

        /// <summary>
        /// Rejects any non-control character that does not parse as a single hex digit: '7' or 'f'
        /// is accepted, 'g' or ':' is dropped, and Backspace passes as a control character. With
        /// MaxLength 12, this fits 12 hex digits with no separators.
        /// </summary>
        protected void _txMac_KeyPress(object sender, KeyPressEventArgs e) {
            byte                    dummy1;

            e.Handled = (!Char.IsControl(e.KeyChar) &&
                         !Byte.TryParse(
                                e.KeyChar.ToString(),
                                NumberStyles.HexNumber,
                                NumberFormatInfo.CurrentInfo,
                                out dummy1
                            )
                        );
        }

        protected void _dpicker_DateSelected(object sender, DateRangeEventArgs e) {
            OnCambioDiaUltimaConexion();
        }

        protected void _btAceptar_Click(object sender, EventArgs e) {
            AplicarCambios();
            // The button has no DialogResult of its own, so OK is set here after Opciones is
            // updated, and Close ends the modal loop.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected void _btCancelar_Click(object sender, EventArgs e) {
            // AplicarCambios is not called, so Opciones keeps the values it had when the dialog
            // opened.
            DialogResult = DialogResult.Cancel;
        }

        protected void _btLimpiar_Click(object sender, EventArgs e) {
            LimpiarFormulario();
        }
        #endregion

        #region Implementación de ICulturizable
        /// <summary>
        /// Fills texts from resource keys grouped under prefixes, with each BeginPrefix matched by
        /// an EndPrefix. It also rebuilds _dsTipos and the checklist, so calling it again clears
        /// any checked types.
        /// </summary>
        public virtual void CargarIdiomaActual() {
            AppResourceManager      rsrc = new AppResourceManager();

            rsrc.BeginPrefix("MantenimientoFiltroLannetor");
            Text = rsrc.GetString("text");
            _btLimpiar.Text = rsrc.GetString("_btLimpiar.text");
            _gboxUltimaConexion.Text = rsrc.GetString("_gboxUltimaConexion.text");
            _opNada.Text = rsrc.GetString("_opNada.text");
            _opUnDia.Text = rsrc.GetString("_opUnDia.text");
            _opUnaSemana.Text = rsrc.GetString("_opUnaSemana.text");
            _opUnMes.Text = rsrc.GetString("_opUnMes.text");
            _opTresMeses.Text = rsrc.GetString("_opTresMeses.text");
            _opPersonalizado.Text = rsrc.GetString("_opPersonalizado.text");
            _gboxDetalles.Text = "";
            _lbNombre.Text = rsrc.GetString("_lbNombre.text");
            _lbMac.Text = rsrc.GetString("_lbMac.text");
            _lbUsos.Text = rsrc.GetString("_lbUsos.text");
            _lbTipo.Text = rsrc.GetString("_lbTipo.text");
            _chkSinEventos.Text = rsrc.GetString("_chkSinEventos.text");
            _chkSinMensajes.Text = rsrc.GetString("_chkSinMensajes.text");
            _chkNoPosicionado.Text = rsrc.GetString("_chkNoPosicionado.text");
            _btAceptar.Text = rsrc.GetString("_btAceptar.text");
            rsrc.EndPrefix();

            rsrc.BeginPrefix("enum.DeviceType");
            {
                _dsTipos = new List<BindableValue<DeviceType>>();
                _chklistTipos.Items.Clear();
                foreach (DeviceType n1 in Enum.GetValues(typeof(DeviceType))) {
                    // Control is never offered as a filterable type, so it cannot appear in Tipos
                    // through this dialog.
                    if (n1 == DeviceType.Control)
                        continue;

                    // Each item pairs the localized enum name with its value; the list holds these
                    // objects, which AplicarCambios and OnShown cast back to read Value.
                    BindableValue<DeviceType> n2 = new BindableValue<DeviceType>(
                        rsrc.GetString(Enum.GetName(
                            typeof(DeviceType),
                            n1
                        )),
                        n1
                    );

                    _dsTipos.Add(n2);
                    _chklistTipos.Items.Add(n2, false);
                }
                _chklistTipos.ValueMember = "Value";
                _chklistTipos.DisplayMember = "Text";
            }
            rsrc.EndPrefix();

            rsrc.BeginPrefix("common");
            // The cancel button takes the shared "cerrar" text from the common prefix, not a key
            // specific to this dialog.
            _btCancelar.Text = rsrc.GetString("cerrar");
            rsrc.EndPrefix();
        }
        #endregion
    }
}
