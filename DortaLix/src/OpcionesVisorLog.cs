/*
 * Edits the filter for a log viewer in a fixed dialog: a checked list of event types of two kinds,
 * optional start and end times of day, and optional start and end dates. The public Opciones
 * object is the shared state. CargarDatos copies it into the controls when the form is shown or
 * reset, and AplicarCambios copies the controls back only when Aplicar is pressed, which then
 * closes the dialog with OK. Open bounds are stored as sentinels: DateTime.MinValue and
 * DateTime.MaxValue for dates, -1 for seconds of day. The list must be filled before any data is
 * loaded, because loading matches Opciones against the list's items.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using AoComponents.Logging;
using System.Resources;
using Extended;
using AoComponents.Helpers;
using AoComponents.UI.Legacy;

namespace DortaLix
{
	/// <summary>
	/// Descripción breve de OpcionesVisorLog.
	/// </summary>
    public partial class OpcionesVisorLog : Form, ICulturizable
    {
        /// <summary>
        /// Holds both kinds of event type as BindableValue&lt;int&gt; items. A point type is stored
        /// in the low byte as its value plus one, and a finite type in the second byte as its value
        /// plus one, so the 0xff00 test tells the two kinds apart.
        /// </summary>
        private System.Windows.Forms.CheckedListBox _listaSucesos;
        private System.Windows.Forms.GroupBox _gboxTipoSucesos;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox _gboxHoras;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private TimePickerEx _tpickerFin;
        private TimePickerEx _tpickerInicio;
        private System.Windows.Forms.CheckBox _chkHoraInicio;
        private System.Windows.Forms.CheckBox _chkHoraFin;
        private System.Windows.Forms.GroupBox _gboxFechas;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.CheckBox _chkFechaInicio;
        private System.Windows.Forms.DateTimePicker _dpickerInicio;
        private System.Windows.Forms.DateTimePicker _dpickerFin;
        private System.Windows.Forms.CheckBox _chkFechaFin;
        private System.Windows.Forms.Button _btCerrar;
        private System.Windows.Forms.Button _btAplicar;
        private System.Windows.Forms.Button _btReiniciar;
        private System.ComponentModel.Container components = null;

        // Datos del formulario
        public OpcionesFiltrado Opciones;

        // Cache de las listas de la vista.
        private TipoSucesoFinito[] _cacheSucesosFinitos;
        private TipoSucesoPuntual[] _cacheSucesosPuntuales;

		/// <summary>
		/// The order matters here: events are wired first, then the list is filled, then Opciones
		/// is created, and only then is it reset and loaded into the controls.
		/// </summary>
		public OpcionesVisorLog()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();

            #region Establecer eventos
            // Establecer manejadores de botones
            this._btAplicar.Click += new EventHandler(this._btAplicar_Click);
            // The close button gets no handler because its DialogResult of Cancel, and its role as
            // CancelButton, already close the form without touching Opciones.
            this._btReiniciar.Click += new EventHandler(this._btReiniciar_Click);

            // Eventos de cambio de opciones
            this._chkFechaFin.CheckedChanged += new System.EventHandler(this._chkFechaFin_CheckedChanged);
            this._chkFechaInicio.CheckedChanged += new System.EventHandler(this._chkFechaInicio_CheckedChanged);
            this._chkHoraInicio.CheckedChanged += new System.EventHandler(this._chkHoraInicio_CheckedChanged);
            this._chkHoraFin.CheckedChanged += new System.EventHandler(this._chkHoraFin_CheckedChanged);
            // The end date picker has no handler; the end date is only constrained through the
            // MinDate that the start side sets.
            this._dpickerInicio.ValueChanged += new EventHandler(this._dpickerInicio_ValueChanged);
            this._tpickerInicio.ValueChanged += new EventHandler(this._tpickerInicio_ValueChanged);
            this._tpickerFin.ValueChanged += new EventHandler(this._tpickerFin_ValueChanged);
            #endregion

            // This must run before ReiniciarOpciones, since CargarDatos walks the list items to
            // set their check marks.
            CargarIdiomaActual();

            // Preparar datos del formulario
            Opciones = new OpcionesFiltrado();
            
            // Rellenad datos.
            ReiniciarOpciones();
        }

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Stacks three group boxes (event types, times, dates) above the buttons; Aplicar is the
        /// AcceptButton, so Enter applies.
        /// </summary>
        private void InitializeComponent()
        {
            this._listaSucesos = new System.Windows.Forms.CheckedListBox();
            this._gboxTipoSucesos = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._gboxHoras = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._tpickerFin = new Extended.TimePickerEx();
            this._tpickerInicio = new Extended.TimePickerEx();
            this._chkHoraInicio = new System.Windows.Forms.CheckBox();
            this._chkHoraFin = new System.Windows.Forms.CheckBox();
            this._gboxFechas = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._chkFechaInicio = new System.Windows.Forms.CheckBox();
            this._dpickerInicio = new System.Windows.Forms.DateTimePicker();
            this._dpickerFin = new System.Windows.Forms.DateTimePicker();
            this._chkFechaFin = new System.Windows.Forms.CheckBox();
            this._btCerrar = new System.Windows.Forms.Button();
            this._btAplicar = new System.Windows.Forms.Button();
            this._btReiniciar = new System.Windows.Forms.Button();
            this._gboxTipoSucesos.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._gboxHoras.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this._gboxFechas.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listaSucesos
            // 
            this._listaSucesos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listaSucesos.FormattingEnabled = true;
            this._listaSucesos.Location = new System.Drawing.Point(3, 3);
            this._listaSucesos.Name = "_listachkSucesosFinitos";
            this._listaSucesos.Size = new System.Drawing.Size(257, 129);
            this._listaSucesos.TabIndex = 2;
            // 
            // _gboxTipoSucesos
            // 
            this._gboxTipoSucesos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxTipoSucesos.Controls.Add(this.tableLayoutPanel1);
            this._gboxTipoSucesos.Location = new System.Drawing.Point(12, 12);
            this._gboxTipoSucesos.Name = "_gboxTipoSucesos";
            this._gboxTipoSucesos.Size = new System.Drawing.Size(269, 154);
            this._gboxTipoSucesos.TabIndex = 4;
            this._gboxTipoSucesos.TabStop = false;
            this._gboxTipoSucesos.Text = "groupBox1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._listaSucesos, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(263, 135);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _gboxHoras
            // 
            this._gboxHoras.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxHoras.Controls.Add(this.tableLayoutPanel2);
            this._gboxHoras.Location = new System.Drawing.Point(12, 172);
            this._gboxHoras.Name = "_gboxHoras";
            this._gboxHoras.Size = new System.Drawing.Size(266, 158);
            this._gboxHoras.TabIndex = 5;
            this._gboxHoras.TabStop = false;
            this._gboxHoras.Text = "_HORARIOS_";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this._chkHoraInicio, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._chkHoraFin, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._tpickerFin, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this._tpickerInicio, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(8);
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(260, 139);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // _tpickerFin
            // 
            this._tpickerFin.Hora = 0;
            this._tpickerFin.Location = new System.Drawing.Point(11, 107);
            this._tpickerFin.Minuto = 0;
            this._tpickerFin.Name = "_tpickerFin";
            this._tpickerFin.Segundo = 0;
            this._tpickerFin.Size = new System.Drawing.Size(160, 30);
            this._tpickerFin.TabIndex = 3;
            // 
            // _tpickerInicio
            // 
            this._tpickerInicio.Hora = 0;
            this._tpickerInicio.Location = new System.Drawing.Point(11, 41);
            this._tpickerInicio.Minuto = 0;
            this._tpickerInicio.Name = "_tpickerInicio";
            this._tpickerInicio.Segundo = 0;
            this._tpickerInicio.Size = new System.Drawing.Size(160, 30);
            this._tpickerInicio.TabIndex = 2;
            // 
            // _chkHoraInicio
            // 
            this._chkHoraInicio.AutoSize = true;
            this._chkHoraInicio.Location = new System.Drawing.Point(11, 11);
            this._chkHoraInicio.Name = "_chkHoraInicio";
            this._chkHoraInicio.Size = new System.Drawing.Size(70, 17);
            this._chkHoraInicio.TabIndex = 4;
            this._chkHoraInicio.Text = "_INICIO_";
            this._chkHoraInicio.UseVisualStyleBackColor = true;
            // 
            // _chkHoraFin
            // 
            this._chkHoraFin.AutoSize = true;
            this._chkHoraFin.Location = new System.Drawing.Point(11, 77);
            this._chkHoraFin.Name = "_chkHoraFin";
            this._chkHoraFin.Size = new System.Drawing.Size(55, 17);
            this._chkHoraFin.TabIndex = 5;
            this._chkHoraFin.Text = "_FIN_";
            this._chkHoraFin.UseVisualStyleBackColor = true;
            // 
            // _gboxFechas
            // 
            this._gboxFechas.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxFechas.Controls.Add(this.tableLayoutPanel3);
            this._gboxFechas.Location = new System.Drawing.Point(12, 345);
            this._gboxFechas.Name = "_gboxFechas";
            this._gboxFechas.Size = new System.Drawing.Size(266, 151);
            this._gboxFechas.TabIndex = 6;
            this._gboxFechas.TabStop = false;
            this._gboxFechas.Text = "_FECHAS_";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this._chkFechaInicio, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._dpickerInicio, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this._chkFechaFin, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this._dpickerFin, 0, 3);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(8);
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(260, 132);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // _chkFechaInicio
            // 
            this._chkFechaInicio.AutoSize = true;
            this._chkFechaInicio.Location = new System.Drawing.Point(11, 11);
            this._chkFechaInicio.Name = "_chkFechaInicio";
            this._chkFechaInicio.Size = new System.Drawing.Size(70, 17);
            this._chkFechaInicio.TabIndex = 0;
            this._chkFechaInicio.Text = "_INICIO_";
            this._chkFechaInicio.UseVisualStyleBackColor = true;
            // 
            // _dpickerInicio
            // 
            this._dpickerInicio.Location = new System.Drawing.Point(11, 41);
            this._dpickerInicio.Name = "_dpickerInicio";
            this._dpickerInicio.Size = new System.Drawing.Size(200, 20);
            this._dpickerInicio.TabIndex = 1;
            // 
            // _dpickerFin
            // 
            this._dpickerFin.Location = new System.Drawing.Point(11, 97);
            this._dpickerFin.Name = "_dpickerFin";
            this._dpickerFin.Size = new System.Drawing.Size(200, 20);
            this._dpickerFin.TabIndex = 2;
            // 
            // _chkFechaFin
            // 
            this._chkFechaFin.AutoSize = true;
            this._chkFechaFin.Location = new System.Drawing.Point(11, 67);
            this._chkFechaFin.Name = "_chkFechaFin";
            this._chkFechaFin.Size = new System.Drawing.Size(55, 17);
            this._chkFechaFin.TabIndex = 3;
            this._chkFechaFin.Text = "_FIN_";
            this._chkFechaFin.UseVisualStyleBackColor = true;
            // 
            // _btCerrar
            // 
            this._btCerrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btCerrar.Location = new System.Drawing.Point(203, 506);
            this._btCerrar.Name = "_btCerrar";
            this._btCerrar.Size = new System.Drawing.Size(75, 23);
            this._btCerrar.TabIndex = 8;
            this._btCerrar.Text = "_SALIR_";
            this._btCerrar.UseVisualStyleBackColor = true;
            // 
            // _btAplicar
            // 
            this._btAplicar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btAplicar.Location = new System.Drawing.Point(119, 506);
            this._btAplicar.Name = "_btAplicar";
            this._btAplicar.Size = new System.Drawing.Size(75, 23);
            this._btAplicar.TabIndex = 9;
            this._btAplicar.Text = "_APLICAR_";
            this._btAplicar.UseVisualStyleBackColor = true;
            // 
            // _btReiniciar
            // 
            this._btReiniciar.Location = new System.Drawing.Point(12, 506);
            this._btReiniciar.Name = "_btReiniciar";
            this._btReiniciar.Size = new System.Drawing.Size(75, 23);
            this._btReiniciar.TabIndex = 10;
            this._btReiniciar.Text = "_REINICIAR_";
            this._btReiniciar.UseVisualStyleBackColor = true;
            // 
            // OpcionesVisorLog
            // 
            this.AcceptButton = this._btAplicar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btCerrar;
            this.ClientSize = new System.Drawing.Size(293, 541);
            this.Controls.Add(this._btReiniciar);
            this.Controls.Add(this._btAplicar);
            this.Controls.Add(this._btCerrar);
            this.Controls.Add(this._gboxFechas);
            this.Controls.Add(this._gboxHoras);
            this.Controls.Add(this._gboxTipoSucesos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpcionesVisorLog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OpcionesVisorLog";
            this._gboxTipoSucesos.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this._gboxHoras.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this._gboxFechas.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Eventos de inicialización

        private void _chkHoraInicio_CheckedChanged(object sender, System.EventArgs e)
        {
            OnHoraInicioCambio();
        }

        private void _chkHoraFin_CheckedChanged(object sender, System.EventArgs e)
        {
            OnHoraFinCambio();
        }

        private void _chkFechaInicio_CheckedChanged(object sender, System.EventArgs e)
        {
            OnFechaInicioCambio();
        }

        private void _chkFechaFin_CheckedChanged(object sender, System.EventArgs e)
        {
            OnFechaFinCambio();
        }

        private void _dpickerInicio_ValueChanged(object sender, EventArgs e)
        {
            CambiarFechaHoraInicialActual();
        }

        /// <summary>
        /// The end time is clamped first, then the end-date minimum is refreshed from the start
        /// date.
        /// </summary>
        private void _tpickerInicio_ValueChanged(object sender, EventArgs e)
        {
            AjustarHoraFinal();
            CambiarFechaHoraInicialActual();
        }

        private void _tpickerFin_ValueChanged(object sender, EventArgs e)
        {
            // Raising or lowering either time runs the same clamp, so the end time never stays
            // below the start time.
            AjustarHoraFinal();
        }
        #endregion

        #region Eventos de botones

        private void _btAplicar_Click(object sender, EventArgs e)
        {
            AplicarCambios();
            // The caller can read Opciones after an OK result; any other exit leaves them as they
            // were before the dialog, except after a reset.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Reset writes the open sentinels straight into Opciones, so closing after a reset keeps
        /// it reset even without Aplicar.
        /// </summary>
        private void _btReiniciar_Click(object sender, EventArgs e)
        {
            ReiniciarOpciones();
        }

        #endregion

        #region Eventos de control de opciones

        /// <summary>
        /// Besides enabling the start time picker, this also refreshes the end date's minimum from
        /// the start date.
        /// </summary>
        protected void OnHoraInicioCambio()
        {
            bool _enabled = this._chkHoraInicio.Checked;
            this._tpickerInicio.Enabled = _enabled;
            CambiarFechaHoraInicialActual();
        }

        /// <summary>
        /// The end-side toggles only enable or disable their picker; they impose no limit on the
        /// start side.
        /// </summary>
        protected void OnHoraFinCambio()
        {
            bool _enabled = this._chkHoraFin.Checked;
            this._tpickerFin.Enabled = _enabled;
        }

        protected void OnFechaInicioCambio()
        {
            bool _enabled = this._chkFechaInicio.Checked;
            this._dpickerInicio.Enabled = _enabled;
            CambiarFechaHoraInicialActual();
        }

        protected void OnFechaFinCambio()
        {
            bool _enabled = this._chkFechaFin.Checked;
            this._dpickerFin.Enabled = _enabled;
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Reloads from Opciones on every showing, so edits left unapplied in an earlier showing
        /// are discarded and any change the caller made to Opciones appears.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            CargarDatos();
            base.OnShown(e);
        }
        #endregion

        #region Miembros

        /// <summary>
        /// Ajusta la fecha mínima de fin a la fecha de inicio.
        /// </summary>
        private void CambiarFechaHoraInicialActual()
        {
            // For example, a checked start of 10 March makes every end date before 10 March
            // unpickable; raising MinDate above the end picker's value moves that value up to the
            // new minimum.
            if (this._chkFechaInicio.Checked)
            {
                DateTime fechaInicio = this._dpickerInicio.Value;

                // The end date cannot be picked earlier than the start date. This only applies
                // while the start date is enabled. Unchecking the start clears the MinDate.
                this._dpickerFin.MinDate = fechaInicio;
            }
            else
            {
                // Unchecking the start gives the end picker back the widest range the control
                // allows.
                this._dpickerFin.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void AjustarHoraFinal()
        {
            DateTime horaInicio = this._tpickerInicio.GetDateTime();
            DateTime resultado;
            DateTime horaFinal = this._tpickerFin.GetDateTime();
            // For example, a start of 10:00 with an end of 09:30 moves the end to 10:00; this runs
            // whether or not the time check boxes are ticked.
            if (horaInicio > horaFinal)
            {
                resultado = _tpickerInicio.GetDateTime();
                _tpickerFin.SetDateTime(resultado);
            }
        }

        /// <summary>
        /// Obtiene el texto de un tipo de suceso enumerado.
        /// </summary>
        /// <param name="suceso"></param>
        /// <returns></returns>
        private string TextoTipoSuceso(TipoSucesoPuntual suceso)
        {
            // A new manager is made per call; the key is the enum member's name under the enum's
            // prefix.
            AppResourceManager resources = new AppResourceManager();
            resources.BeginPrefix("enum.AoComponents.TipoSucesoPuntual");

            return resources.GetString(Enum.GetName(typeof(TipoSucesoPuntual), suceso));
        }

        /// <summary>
        /// Obtiene el texto de un tipo de suceso enumerado.
        /// </summary>
        /// <param name="suceso"></param>
        /// <returns></returns>
        private string TextoTipoSuceso(TipoSucesoFinito suceso)
        {
            AppResourceManager resources = new AppResourceManager();
            resources.BeginPrefix("enum.AoComponents.TiposucesoFinito");
            return resources.GetString(Enum.GetName(typeof(TipoSucesoFinito), suceso));
        }

        private void CargarDatos()
        {
            #region Cargar fechas

            // MinValue is the open-start sentinel; the picker then shows today, unticked and
            // disabled.
            if (Opciones.FechaInicio == DateTime.MinValue)
            {
                this._chkFechaInicio.Checked = false;
                this._dpickerInicio.Value = DateTime.Today;
            }
            else
            {
                this._chkFechaInicio.Checked = true;
                this._dpickerInicio.Value = Opciones.FechaInicio;
            }

            if (Opciones.FechaFin == DateTime.MaxValue)
            {
                this._chkFechaFin.Checked = false;
                this._dpickerFin.Value = DateTime.Today;
            }
            else
            {
                this._chkFechaFin.Checked = true;
                this._dpickerFin.Value = Opciones.FechaFin;
            }
            #endregion

            #region Cargar horas

            // 86399 seconds is 23:59:59, so an open end shows the last second of the day.
            if (Opciones.SegundosDiaFin == -1)
            {
                this._chkHoraFin.Checked = false;
                this._tpickerFin.SetDateTime(DateTime.Today.Date.AddSeconds(86399));
            }
            else
            {
                this._chkHoraFin.Checked = true;
                this._tpickerFin.SetDateTime(DateTime.Today.Date.AddSeconds(Opciones.SegundosDiaFin));
            }

            // The start time is set after the end time; if its change event runs, the clamp lifts
            // the end time to match.
            if (Opciones.SegundosDiaInicio == -1)
            {
                this._chkHoraInicio.Checked = false;
                this._tpickerInicio.SetDateTime(DateTime.Today.Date);
            }
            else
            {
                this._chkHoraInicio.Checked = true;
                this._tpickerInicio.SetDateTime(DateTime.Today.Date.AddSeconds(Opciones.SegundosDiaInicio));
            }
            #endregion

            #region Cargar sucesos
            for (int index = 0; index < _listaSucesos.Items.Count; index++)
            {
                // Decoding example: 768 has bits in 0xff00, so (768 >> 8) - 1 gives finite type 2;
                // a value of 3 gives point type 2.
                BindableValue<int> valor = (BindableValue<int>)_listaSucesos.Items[index];

                bool _contiene;

                // Mirar si es un suceso finito o de log.
                if ((valor.Value & 0xff00) > 0)
                {
                    // Establecer suceso finito
                    _contiene = this.Opciones.SucesosFinitos.Contains((TipoSucesoFinito)((valor.Value >> 8) - 1));
                }
                else
                {
                    // Establecer suceso de duración nula.
                    _contiene = this.Opciones.SucesosPuntuales.Contains((TipoSucesoPuntual)(valor.Value - 1));
                }

                // Types not listed in Opciones are unticked explicitly, so a reload clears earlier
                // check marks.
                this._listaSucesos.SetItemChecked(index, _contiene);
            }
            #endregion

            // Desactivar eventuales huecos.
            OnHoraInicioCambio();
            // Setting Checked to its current value fires no CheckedChanged, so these calls force
            // the picker enable states and the end-date minimum to match.
            OnHoraFinCambio();
            OnFechaFinCambio();
            OnFechaInicioCambio();
        }

        /// <summary>
        /// Copies the controls into Opciones, the reverse of CargarDatos: an unticked bound is
        /// stored as its open sentinel, and each ticked type goes to its list.
        /// </summary>
        private void AplicarCambios()
        {
            // Only the date part is kept, so a ticked date is stored at midnight.
            Opciones.FechaInicio = this._chkFechaInicio.Checked ? this._dpickerInicio.Value.Date : DateTime.MinValue;
            Opciones.FechaFin = this._chkFechaFin.Checked ? this._dpickerFin.Value.Date : DateTime.MaxValue;
            // For example, a start time of 01:30:00 is stored as 5400 seconds of the day.
            Opciones.SegundosDiaInicio = this._chkHoraInicio.Checked ? (int)this._tpickerInicio.Value.TotalSeconds : -1;
            Opciones.SegundosDiaFin = this._chkHoraFin.Checked ? (int)this._tpickerFin.Value.TotalSeconds : -1;

            // New lists replace the old ones, so a list a caller took earlier from Opciones keeps
            // its former contents.
            Opciones.SucesosPuntuales = new List<TipoSucesoPuntual>();
            Opciones.SucesosFinitos = new List<TipoSucesoFinito>();
            foreach (BindableValue<int> valor in this._listaSucesos.CheckedItems)
            {
                if ((valor.Value & 0xff00) > 0)
                {
                    Opciones.SucesosFinitos.Add((TipoSucesoFinito)((valor.Value >> 8) - 1));
                }
                else
                {
                    Opciones.SucesosPuntuales.Add((TipoSucesoPuntual)(valor.Value - 1));
                }
            }
        }

        #endregion

        #region ICulturizable Members

        public virtual void CargarIdiomaActual()
        {
            AppResourceManager resources = new AppResourceManager();

            #region Cargar sucesos

            // Cargar sucesos puntuales
            foreach (TipoSucesoPuntual valor in Enum.GetValues(typeof(TipoSucesoPuntual)))
            {
                // Encoding example: point type 0 gets value 1, never 0, so the +1 keeps every
                // value non-zero.
                _listaSucesos.Items.Add(
                    new BindableValue<int>(this.TextoTipoSuceso(valor), (int)valor + 1), false);
            }

            // Cargar sucesos finitos.
            foreach (TipoSucesoFinito valor in Enum.GetValues(typeof(TipoSucesoFinito)))
            {
                // Finite type 0 gets (0 + 1) << 8 = 256, which sets a bit in 0xff00 while leaving
                // the low byte zero.
                _listaSucesos.Items.Add(
                    new BindableValue<int>(this.TextoTipoSuceso(valor), ((int)valor + 1) << 8), false);

            }

            // BindableValue exposes Text and Value. The Text member drives what the list shows.
            this._listaSucesos.ValueMember = "Value";
            this._listaSucesos.DisplayMember = "Text";

            #endregion

            #region Cargar texto
            // The window and control captions are looked up under the form's own prefix; EndPrefix
            // closes that prefix before the shared keys are read.
            resources.BeginPrefix("OpcionesVisorLog");
            this.Text = resources.GetString("text");

            this._gboxFechas.Text = resources.GetString("_gboxFechas.text");
            this._gboxHoras.Text = resources.GetString("_gboxHoras.text");
            this._gboxTipoSucesos.Text = resources.GetString("_gboxTipoSucesos.text");
            this._btReiniciar.Text = resources.GetString("_btReiniciar.text");
            this._chkHoraInicio.Text = resources.GetString("_chkHoraInicio.text");
            this._chkFechaInicio.Text = resources.GetString("_chkFechaInicio.text");
            this._chkHoraFin.Text = resources.GetString("_chkHoraFin.text");
            this._chkFechaFin.Text = resources.GetString("_chkFechaFin.text");

            resources.EndPrefix();

            // The close and apply captions come from keys shared under "common".
            resources.BeginPrefix("common");
            this._btCerrar.Text = resources.GetString("cerrar");
            this._btAplicar.Text = resources.GetString("aplicar");
            resources.EndPrefix();
            #endregion
            
        }

        #endregion

        #region Componentes

        // Miembros de almacenamiento
        public class OpcionesFiltrado
        {
            /// <summary>
            /// Filter state moved between the dialog and its caller: ticked event types of each
            /// kind, date bounds with MinValue and MaxValue meaning open, and seconds of day with
            /// -1 meaning no bound.
            /// </summary>
            public List<TipoSucesoPuntual> SucesosPuntuales;
            public List<TipoSucesoFinito> SucesosFinitos;
            public DateTime FechaInicio;
            public DateTime FechaFin;
            public int SegundosDiaInicio, SegundosDiaFin;
        }

        /// <summary>
        /// Sets every field to its open value, with empty type lists and unbounded dates and times,
        /// then pushes the result into the controls through CargarDatos.
        /// </summary>
        public void ReiniciarOpciones()
        {
            Opciones.SucesosPuntuales = new List<TipoSucesoPuntual>();
            Opciones.SucesosFinitos = new List<TipoSucesoFinito>();
            Opciones.FechaInicio = DateTime.MinValue;
            Opciones.FechaFin = DateTime.MaxValue;
            Opciones.SegundosDiaFin = -1;
            Opciones.SegundosDiaInicio = -1;

            // Forzar carga de elementos
            CargarDatos();
        }
        #endregion
    }
}
