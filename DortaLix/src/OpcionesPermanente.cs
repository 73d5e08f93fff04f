/*
 * A user control with a master "permanent" checkbox and two restore options that are enabled only
 * while it is on. Changing the master box goes through the Permanente setter. The setter raises a
 * cancelable PermanenteChanging, stores the value unless it is cancelled, and then resyncs all
 * three boxes. During that resync _suspenderEventos mutes the box handlers, so CambioConfiguracion
 * fires once, followed by PermanenteChanged. Hosts read the restore options through properties and
 * can replace the three captions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DortaLix
{
    public class OpcionesPermanente : UserControl
    { 
        private System.Windows.Forms.CheckBox _chkPermanente;
        private System.Windows.Forms.CheckBox _chkRestaurarDispositivos;
        private System.Windows.Forms.CheckBox _chkRestaurarReproduccion;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.Container components;
        /// <summary>
        /// True while OnPermanenteChanged rewrites the checkboxes, so their CheckedChanged handlers
        /// neither raise PermanenteChanging again nor report each change separately.
        /// </summary>
        private bool _suspenderEventos = false;
        private bool _esPermanente ;

        #region Construccion
        public OpcionesPermanente()
        {
            try
            {
                InitializeComponent();
                _chkPermanente.CheckedChanged += new EventHandler(_chkPermanente_CheckedChanged);
                _chkRestaurarDispositivos.CheckedChanged += new EventHandler(_chkRestaurarDispositivos_CheckedChanged);
                _chkRestaurarReproduccion.CheckedChanged += new EventHandler(_chkRestaurarReproduccion_CheckedChanged);
                // The restore options start disabled to match _esPermanente, which defaults to
                // false.
                _chkPermanente.Checked = false;
                _chkRestaurarReproduccion.Enabled = false;
                _chkRestaurarDispositivos.Enabled = false;
            }
            catch
            {
                // A failed construction releases whatever was already created before rethrowing.
                Dispose(true);
                throw;
            }
        }
        #endregion

        #region Recursos

        /// <summary> 
        /// Clean up any resources being used.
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

        #endregion
        #region InitializeComponent


        /// <summary>
        /// Builds the three checkboxes inside panel1, with the two restore boxes indented under the
        /// master one, and suspends layout until all children have been added.
        /// </summary>
        private void InitializeComponent()
        {
            this._chkPermanente = new System.Windows.Forms.CheckBox();
            this._chkRestaurarDispositivos = new System.Windows.Forms.CheckBox();
            this._chkRestaurarReproduccion = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            this.panel1 = panel1;
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _chkPermanente
            // 
            this._chkPermanente.AutoSize = true;
            System.Drawing.Size item;
            System.Drawing.Point point = new System.Drawing.Point(3, 3);
            this._chkPermanente.Location = point;
            this._chkPermanente.Name = "_chkPermanente";
            item = new System.Drawing.Size(0x71, 0x11);
            this._chkPermanente.Size = item;
            this._chkPermanente.TabIndex = 0;
            this._chkPermanente.Text = "_PERMANENTE_";
            this._chkPermanente.UseVisualStyleBackColor = true;
            // 
            // _chkRestaurarDispositivos
            // 
            this._chkRestaurarDispositivos.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._chkRestaurarDispositivos.AutoSize = true;
            point = new System.Drawing.Point(20, 0x1a);
            this._chkRestaurarDispositivos.Location = point;
            this._chkRestaurarDispositivos.Name = "_chkRestaurarDispositivos";
            item = new System.Drawing.Size(0x94, 0x11);
            this._chkRestaurarDispositivos.Size = item;
            this._chkRestaurarDispositivos.TabIndex = 1;
            this._chkRestaurarDispositivos.Text = "_REST_DISPOSITIVOS_";
            this._chkRestaurarDispositivos.UseVisualStyleBackColor = true;
            // 
            // _chkRestaurarReproduccion
            // 
            this._chkRestaurarReproduccion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._chkRestaurarReproduccion.AutoSize = true;
            point = new System.Drawing.Point(20, 0x31);
            this._chkRestaurarReproduccion.Location = point;
            this._chkRestaurarReproduccion.Name = "_chkRestaurarReproduccion";
            item = new System.Drawing.Size(160, 0x11);
            this._chkRestaurarReproduccion.Size = item;
            this._chkRestaurarReproduccion.TabIndex = 2;
            this._chkRestaurarReproduccion.Text = "_REST_REPRODUCCION_";
            this._chkRestaurarReproduccion.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.AutoSize = true;
            panel1.Controls.Add(this._chkPermanente);
            panel1.Controls.Add(this._chkRestaurarReproduccion);
            panel1.Controls.Add(this._chkRestaurarDispositivos);
            point = new System.Drawing.Point(3, 3);
            panel1.Location = point;
            panel1.Name = "panel1";
            item = new System.Drawing.Size(0xc5, 0x49);
            panel1.Size = item;
            panel1.TabIndex = 3;
            // 
            // OpcionesPermanente
            // 
            SizeF ef2 = new SizeF(6f, 13f);
            this.AutoScaleDimensions = ef2;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel1);
            this.Name = "OpcionesPermanente";
            item = new System.Drawing.Size(0xcd, 0x4f);
            this.Size = item;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Propiedades Publicas
        public bool Permanente 
        { 
            get
            {
                return _esPermanente;
            }
            set 
            {
                // Assigning the current value does nothing, which ends the round trip when
                // OnPermanenteChanged writes the master box back.
                if (_esPermanente != value)
                {
                    CancelEventArgs e = new CancelEventArgs(false);
                    OnPermanenteChanging(e);
                    if (!e.Cancel) 
                    {
                        _esPermanente = value;
                    }
                    // Runs even when the change is cancelled, and then sets the master checkbox
                    // back to the stored value. For example, if a user checks the box and a
                    // handler vetoes it, the box ends up unchecked again.
                    OnPermanenteChanged();
                }
            }
        }

        public bool ResturarDispositivos
        {
            get 
            {
                return _chkRestaurarDispositivos.Checked;
            }
            set 
            {
                // Writes are ignored while Permanente is false, so the restore options stay
                // unchecked. An accepted change raises CambioConfiguracion through the checkbox
                // handler.
                if (this.Permanente && _chkRestaurarDispositivos.Checked != value)
                    _chkRestaurarDispositivos.Checked = value;
            }

        }

        public bool ResturarReproduccion
        {
            get 
            {
                return _chkRestaurarReproduccion.Checked;
            }
            set 
            {
                // Follows the same rule as ResturarDispositivos.
                if (this.Permanente && _chkRestaurarReproduccion.Checked != value)
                    _chkRestaurarReproduccion.Checked = value;
            }
        }

        public string PermanenteTexto
        {
            get
            {
                return _chkPermanente.Text;
            }
            set
            {
                _chkPermanente.Text = value;
            }
        }

        public string ResturarDispositivosTexto
        {
            get
            {
                return _chkRestaurarDispositivos.Text;
            }
            set
            {
                _chkRestaurarDispositivos.Text = value;
            }
        }

        public string ResturarReproduccionTexto
        {
            get
            {
                return _chkRestaurarReproduccion.Text;
            }
            set
            {
                _chkRestaurarReproduccion.Text = value;
            }
        }

        #endregion

        #region Eventos
        public event EventHandler CambioConfiguracion;
        public event CancelEventHandler PermanenteChanging;
        public event EventHandler PermanenteChanged;
        #endregion

        #region Disparo de Eventos
        private void OnCambioConfiguracion()
        {
            if (CambioConfiguracion != null)
                CambioConfiguracion(this, new EventArgs());
        }

        private void OnPermanenteChanging(CancelEventArgs e)
        {
            if(!_suspenderEventos && PermanenteChanging != null)
                PermanenteChanging(this,e);
        }

        
        private void OnPermanenteChanged()
        {
            if (!this._suspenderEventos)
            {
                _suspenderEventos = true;
                _chkPermanente.Checked = this.Permanente;
                _chkRestaurarReproduccion.Enabled = this.Permanente;
                _chkRestaurarDispositivos.Enabled = this.Permanente;
                // When Permanente turns off, both restore options are cleared. When it turns on,
                // they keep their current state, which is unchecked if they were cleared earlier.
                _chkRestaurarDispositivos.Checked = this.Permanente && _chkRestaurarDispositivos.Checked;
                _chkRestaurarReproduccion.Checked = this.Permanente && _chkRestaurarReproduccion.Checked;
                OnCambioConfiguracion();
                _suspenderEventos = false;
                // PermanenteChanged is raised after the flag is cleared, so option changes made by
                // its handlers raise their events as usual.
                if (PermanenteChanged != null)
                    PermanenteChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Controles
        void _chkPermanente_CheckedChanged(object sender, EventArgs e)
        {
            // Every check change on the master box goes through the Permanente setter, so the
            // cancelable PermanenteChanging check applies to UI changes too.
            Permanente = ((CheckBox)sender).Checked;
        }
        void _chkRestaurarDispositivos_CheckedChanged(object sender, EventArgs e)
        {
            // Muted during the resync because OnPermanenteChanged raises CambioConfiguracion
            // itself.
            if(!_suspenderEventos) OnCambioConfiguracion();
        }
        void _chkRestaurarReproduccion_CheckedChanged(object sender, EventArgs e)
        {
            if (!_suspenderEventos) OnCambioConfiguracion();
        }
        #endregion
    }
}
