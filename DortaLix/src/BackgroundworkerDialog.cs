/*
 * Runs a caller-supplied BackgroundWorker behind a borderless, topmost modal form that shows an
 * animated image, a title and a status line. The constructors hook the worker's ProgressChanged
 * and RunWorkerCompleted events to this form. ShowDialog then starts the worker, passing the
 * stored parameter when it is not null, and blocks in the modal loop. Progress reports write their
 * UserState into the status label. On completion the form sets DialogResult, keeps the worker's
 * result only on success, and closes itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace DortaLix
{
    public class BackgroundworkerDialog : Form
    {
        public enum TipoPreloader
        {
            Blocks,
            Spinner
        }
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox _imagenCarga;
        private System.Windows.Forms.Label _lbTitulo;
        private System.Windows.Forms.Label _lbInfoEstado;
        private System.Windows.Forms.Button _btCancelar;
        private System.ComponentModel.IContainer components;
        private BackgroundWorker _bgw;
        private object _params;
        private object _resultado;
        
        public BackgroundworkerDialog(BackgroundWorker bgw, object @params)
        {
            try
            {
                InitializeComponent();

                InitWorker(bgw, @params);
                this.Imagen = TipoPreloader.Blocks;

            }
            catch
            {
                // If building the form or hooking the worker fails, the partly built form is
                // disposed before the exception is rethrown to the caller.
                base.Dispose(true);
                throw;
            }

        }
        public BackgroundworkerDialog(BackgroundWorker bgw, object @params, TipoPreloader img)
        {
            try
            {
                InitializeComponent();

                InitWorker(bgw, @params);
                this.Imagen = img;

            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Each call adds another pair of event subscriptions to the given worker.
        /// WorkerReportsProgress is forced on so that ReportProgress calls from DoWork do not throw
        /// InvalidOperationException.
        /// </summary>
        public void InitWorker(BackgroundWorker bgw, object @params)
        {
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;

            _bgw = bgw;
            _params = @params;
            _bgw.ProgressChanged += new ProgressChangedEventHandler(_bgw_ProgressChanged);
            _bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgw_RunWorkerCompleted);

            _bgw.WorkerReportsProgress = true;
            _lbInfoEstado.Text = "";
            _btCancelar.Visible = _bgw.WorkerSupportsCancellation;
        }
        private void DisposeComponents()
           { System.ComponentModel.IContainer q = components; if (q != null) q.Dispose(); }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this._imagenCarga = new System.Windows.Forms.PictureBox();
            this._lbTitulo = new System.Windows.Forms.Label();
            this._lbInfoEstado = new System.Windows.Forms.Label();
            this._btCancelar = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imagenCarga)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this._imagenCarga);
            this.panel1.Controls.Add(this._lbTitulo);
            this.panel1.Controls.Add(this._lbInfoEstado);
            this.panel1.Controls.Add(this._btCancelar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 137);
            this.panel1.TabIndex = 4;
            // 
            // _imagenCarga
            // 
            this._imagenCarga.Location = new System.Drawing.Point(11, 17);
            this._imagenCarga.Name = "_imagenCarga";
            this._imagenCarga.Size = new System.Drawing.Size(48, 48);
            this._imagenCarga.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imagenCarga.TabIndex = 7;
            this._imagenCarga.TabStop = false;
            // 
            // _lbTitulo
            // 
            this._lbTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbTitulo.Location = new System.Drawing.Point(77, 31);
            this._lbTitulo.Name = "_lbTitulo";
            this._lbTitulo.Size = new System.Drawing.Size(438, 23);
            this._lbTitulo.TabIndex = 6;
            this._lbTitulo.Text = "<TITULO>";
            this._lbTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lbInfoEstado
            // 
            this._lbInfoEstado.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbInfoEstado.Location = new System.Drawing.Point(101, 65);
            this._lbInfoEstado.Name = "_lbInfoEstado";
            this._lbInfoEstado.Size = new System.Drawing.Size(340, 23);
            this._lbInfoEstado.TabIndex = 5;
            this._lbInfoEstado.Text = "<INFO ESTADO>";
            this._lbInfoEstado.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _btCancelar
            // 
            this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCancelar.Location = new System.Drawing.Point(234, 95);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 4;
            this._btCancelar.Text = "button1";
            this._btCancelar.UseVisualStyleBackColor = true;
            this._btCancelar.Click += new System.EventHandler(this._btCancelar_Click);
            // 
            // BackgroundworkerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(528, 137);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BackgroundworkerLannetor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "BackgroundworkerLannetor";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._imagenCarga)).EndInit();
            this.ResumeLayout(false);
        }

        #region Miembros de IDisposable

        /// <summary>
        /// Realiza tareas definidas por la aplicación asociadas a la liberación o al restablecimiento de recursos no administrados.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup frees the components container first; the finally block makes sure
            // the base form is still disposed if that throws.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion

        public String Titulo
        {
            set
            {
                _lbTitulo.Text = value;
            }
            get
            {
                return _lbTitulo.Text;
            }
        }

        public bool PermitirCancelar
        {
            set
            {
                // The setter changes the worker's own cancellation flag, not just the button, so
                // it also decides whether CancelAsync is allowed.
                if (value != _bgw.WorkerSupportsCancellation)
                {
                    _bgw.WorkerSupportsCancellation = value;
                    _btCancelar.Visible = value;
                }
            }
            get
            {
                return _bgw.WorkerSupportsCancellation;
            }
        }

        /// <summary>
        /// The property is write-only; it loads the matching embedded GIF by its manifest resource
        /// name exactly as written here.
        /// </summary>
        public TipoPreloader Imagen
        {
            set
            {
                string imgPath;

                if (value == TipoPreloader.Spinner)
                    imgPath = "Spinner.gif";
                else
                    imgPath = "Blocks.gif";

                Assembly _assembly = Assembly.GetExecutingAssembly();
                Stream _imageStream = _assembly.GetManifestResourceStream(imgPath);
                _imagenCarga.Image = Image.FromStream(_imageStream);
            }
        }

        #region Metodos
        public object Resultado
        {
            set
            {
                _resultado = value;
            }
            get
            {
                return _resultado;
            }
        }

        /// <summary>
        /// This method hides Form.ShowDialog rather than overriding it, so a call through a
        /// Form-typed reference runs the base method and never starts the worker.
        /// </summary>
        public virtual void ShowDialog()
        {

            object parametros = _params;

            if (parametros != null)
                _bgw.RunWorkerAsync(parametros);
            else
                _bgw.RunWorkerAsync();
            

            // Completion events are posted to the thread that called RunWorkerAsync, so they are
            // handled once this modal loop pumps messages, even if the work ends first.
            base.ShowDialog();

        }
        #endregion

        #region Eventos
        private void _bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState must be a string or null; any other type throws InvalidCastException here
            // on the UI thread.
            _lbInfoEstado.Text        =   (String)e.UserState;
        }

        private void _bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                DialogResult                = DialogResult.Abort;
            }
            else
            {
                DialogResult                =   DialogResult.OK;
            }
            // Reading e.Result throws when the work failed or was cancelled, so in those cases the
            // result is set to null instead.
            this.Resultado      =   (e.Error == null && !e.Cancelled) ? e.Result : null;
            // Once the worker is cleared, PermitirCancelar and the cancel button no longer have a
            // worker to act on.
            _bgw    =   null;

            this.Close();
        }
        private void _btCancelar_Click(object sender, EventArgs e)
        {
            // This only requests cancellation; DoWork must check CancellationPending and set
            // e.Cancel for the dialog to end with Abort.
            _bgw.CancelAsync();
        }
        #endregion

     
    }
}
