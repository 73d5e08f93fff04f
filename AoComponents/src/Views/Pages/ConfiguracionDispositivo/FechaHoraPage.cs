/*
 * Shows the device's current date and time, refreshed every 500 ms by a timer, and lets the user
 * either pick a new value or choose to sync with the PC clock when applying. The controller pushes
 * the device value through FechaHora, which stores it as the baseline and resets the picker.
 * Picker edits and checkbox changes toggle the pending-change icon and ask the controller, cast to
 * IConfiguracionPage, to refresh its change state. The timer starts in the constructor and each
 * tick reads the time through the controller, so SetController must be called before the first
 * tick.
 */
using AoComponents.Controllers.ConfiguracionDispositivo;
using TelveRel;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public class FechaHoraPage : UserControlBase, IFechaHoraView, IView
    {
        private IFechaHoraController _controller;
        /// <summary>
        /// Last value assigned through FechaHora, used as the baseline that the picker is compared
        /// against to decide whether the change icon shows.
        /// </summary>
        private DateTime _fechaHoraOriginal;

        public FechaHoraPage()
        {
            InitializeComponent();

            var culture = Thread.CurrentThread.CurrentUICulture;
            _fechaHoraPicker.Format = DateTimePickerFormat.Custom;
            // Short date pattern of the current UI culture plus a 24-hour time, e.g. "M/d/yyyy
            // HH:mm:ss" under en-US.
            _fechaHoraPicker.CustomFormat = CustomDateTimeFormat;
            _picCambios.Visible = false;

            _timer.Start();
        }

        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        event EventHandler IView.Activated
        {
            add { base.Activated += value; }
            remove { base.Activated -= value; }
        }

        event EventHandler IView.Deactivate
        {
            add { base.Deactivate += value; }
            remove { base.Deactivate -= value; }
        }

        /// <summary>
        /// The getter returns the picker's value, so it reflects the user's edit or the synced PC
        /// time rather than the baseline.
        /// </summary>
        public DateTime FechaHora
        {
            get { return _fechaHoraPicker.Value; }
            set
            {
                // Re-pushing an unchanged value returns early, so it neither resets the picker nor
                // updates the label.
                if (_fechaHoraOriginal == value) return;

                _fechaHoraOriginal = value;
                OnDateTimeChanged();
            }
        }

        /// <summary>
        /// Assigning a different Checked value also raises CheckedChanged, which runs the same
        /// update and a refresh; the explicit call covers assigning the value it already has.
        /// </summary>
        public bool SincronizarAlAplicar
        {
            get { return _chkSincronizar.Checked; }
            set
            {
                _chkSincronizar.Checked = value;
                OnSincronizarAlAplicarChanged();
            }
        }

        public string CustomDateTimeFormat => Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern + "  HH:mm:ss";

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            _controller = (IFechaHoraController)controller;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _gboxCambiarFechaHora.Text = GetString("FechaHoraPage.gboxcambiarFechahora.text");
            _lbActualActualizada.Text = GetString("FechaHoraPage.lbActualActualizada.text", "");
            _chkSincronizar.Text = GetString("FechaHoraPage.chkSincronizar.text");
            _tooltip.SetToolTip(_picCambios, GetString("FechaHora.picCambios.tooltip"));
        }

        #region eventos
        private void _chkSincronizar_CheckedChanged(object sender, EventArgs e)
        {
            OnSincronizarAlAplicarChanged();
            ((IConfiguracionPage)_controller).RefrescarCambios();
        }

        private void _fechaHoraPicker_ValueChanged(object sender, EventArgs e)
        {
            // In sync mode the timer rewrites the picker on every tick, so skipping here avoids a
            // refresh every 500 ms.
            if (!SincronizarAlAplicar)
            {
                // In manual mode the icon appears only while the picked value differs from the
                // baseline.
                _picCambios.Visible = _fechaHoraOriginal != _fechaHoraPicker.Value;
                ((IConfiguracionPage)_controller).RefrescarCambios();
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            ActualizaLabelFechaHoraActual();

            if (SincronizarAlAplicar)
            {
                // Keeps the disabled picker tracking the PC clock, which is the value applied when
                // syncing.
                _fechaHoraPicker.Value = DateTime.Now;
            }
        }
        #endregion

        #region métodos privados
        private void ActualizaLabelFechaHoraActual()
        {
            // The resource string is filled with the controller's current time in the same format
            // as the picker.
            _lbActualActualizada.Text = GetString("FechaHoraPage.lbActualActualizada.text", _controller.GetAhora().ToString(CustomDateTimeFormat));
        }

        private void OnDateTimeChanged()
        {
            ActualizaLabelFechaHoraActual();
            if (!SincronizarAlAplicar)
            {
                // In sync mode the picker keeps following the PC clock instead of showing the new
                // device value.
                _fechaHoraPicker.Value = _fechaHoraOriginal;
            }
        }

        private void OnSincronizarAlAplicarChanged()
        {
            // The picker is editable only in manual mode.
            _fechaHoraPicker.Enabled = !SincronizarAlAplicar;
            if (SincronizarAlAplicar)
            {
                _fechaHoraPicker.Value = DateTime.Now;
                // Syncing always changes the device time, so the change icon is shown
                // unconditionally.
                _picCambios.Visible = true;
            }
            else
            {
                // Leaving sync mode discards the tracked PC time and returns the picker to the
                // baseline.
                _fechaHoraPicker.Value = _fechaHoraOriginal;
                _picCambios.Visible = _fechaHoraPicker.Value != _fechaHoraOriginal;
            }
        }
        #endregion

        #region InitializeComponent
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _lbActualActualizada;
        private System.Windows.Forms.DateTimePicker _fechaHoraPicker;
        private System.Windows.Forms.GroupBox _gboxCambiarFechaHora;
        private System.Windows.Forms.CheckBox _chkSincronizar;
        private System.Windows.Forms.Timer _timer;
        private System.Windows.Forms.PictureBox _picCambios;
        private System.Windows.Forms.ToolTip _tooltip;

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lbActualActualizada = new System.Windows.Forms.Label();
            this._fechaHoraPicker = new System.Windows.Forms.DateTimePicker();
            this._gboxCambiarFechaHora = new System.Windows.Forms.GroupBox();
            this._picCambios = new System.Windows.Forms.PictureBox();
            this._chkSincronizar = new System.Windows.Forms.CheckBox();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this._tooltip = new System.Windows.Forms.ToolTip(this.components);
            this._gboxCambiarFechaHora.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picCambios)).BeginInit();
            this.SuspendLayout();
            // 
            // _lbActualActualizada
            // 
            this._lbActualActualizada.AutoSize = true;
            this._lbActualActualizada.Location = new System.Drawing.Point(22, 15);
            this._lbActualActualizada.Name = "_lbActualActualizada";
            this._lbActualActualizada.Size = new System.Drawing.Size(210, 13);
            this._lbActualActualizada.TabIndex = 0;
            this._lbActualActualizada.Text = "Fecha y hora actual: 10:20:34 14/10/2020";
            // 
            // _fechaHoraPicker
            // 
            this._fechaHoraPicker.Location = new System.Drawing.Point(15, 37);
            this._fechaHoraPicker.Name = "_fechaHoraPicker";
            this._fechaHoraPicker.Size = new System.Drawing.Size(256, 20);
            this._fechaHoraPicker.TabIndex = 1;
            this._fechaHoraPicker.ValueChanged += new System.EventHandler(this._fechaHoraPicker_ValueChanged);
            // 
            // _gboxCambiarFechaHora
            // 
            this._gboxCambiarFechaHora.Controls.Add(this._picCambios);
            this._gboxCambiarFechaHora.Controls.Add(this._chkSincronizar);
            this._gboxCambiarFechaHora.Controls.Add(this._fechaHoraPicker);
            this._gboxCambiarFechaHora.Location = new System.Drawing.Point(25, 41);
            this._gboxCambiarFechaHora.Name = "_gboxCambiarFechaHora";
            this._gboxCambiarFechaHora.Size = new System.Drawing.Size(320, 111);
            this._gboxCambiarFechaHora.TabIndex = 2;
            this._gboxCambiarFechaHora.TabStop = false;
            this._gboxCambiarFechaHora.Text = "Cambiar fecha y hora";
            // 
            // _picCambios
            // 
            this._picCambios.Image = global::AoComponents.Resources.gOk;
            this._picCambios.Location = new System.Drawing.Point(291, 38);
            this._picCambios.Name = "_picCambios";
            this._picCambios.Size = new System.Drawing.Size(18, 19);
            this._picCambios.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._picCambios.TabIndex = 3;
            this._picCambios.TabStop = false;
            // 
            // _chkSincronizar
            // 
            this._chkSincronizar.AutoSize = true;
            this._chkSincronizar.Location = new System.Drawing.Point(15, 75);
            this._chkSincronizar.Name = "_chkSincronizar";
            this._chkSincronizar.Size = new System.Drawing.Size(209, 17);
            this._chkSincronizar.TabIndex = 2;
            this._chkSincronizar.Text = "Sincronizar con PC al aceptar o aplicar";
            this._chkSincronizar.UseVisualStyleBackColor = true;
            this._chkSincronizar.CheckedChanged += new System.EventHandler(this._chkSincronizar_CheckedChanged);
            // 
            // _timer
            // 
            this._timer.Enabled = true;
            this._timer.Interval = 500;
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            // 
            // FechaHoraPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gboxCambiarFechaHora);
            this.Controls.Add(this._lbActualActualizada);
            this.Name = "FechaHoraPage";
            this.Size = new System.Drawing.Size(403, 426);
            this._gboxCambiarFechaHora.ResumeLayout(false);
            this._gboxCambiarFechaHora.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picCambios)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
