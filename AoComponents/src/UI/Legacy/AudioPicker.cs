using AoComponents.Services.Auth;
using TelveRel.Localization;
using TelveRel.Winforms;
using Evbeto.AIP.Services.Player;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.UI.Legacy
{
    /// <summary>
    /// Control que permite la selección de archivos de audio
    /// </summary>
    public partial class AudioPicker : UserControlBase
    {
        #region vars
        /// <summary>
        /// Backgroungworker para obtener la información del archivo de audio
        /// </summary>
        private BackgroundWorker _bwCargaInfo;

        /// <summary>
        /// Indica que el archivo cambió mientras la carga anterior seguía en curso
        /// </summary>
        private bool _recargaPendiente;

        /// <summary>
        /// Path al archivo seleccionado
        /// </summary>
        private string _archivo;

        /// <summary>
        /// Duracion del archivo
        /// </summary>
        private TimeSpan _duracionPista;

        /// <summary>
        /// OpenFileDialog para escojer el archivo
        /// </summary>
        private OpenFileDialog _dialogoOpenFile;
        #endregion vars

        #region propiedades
        /// <summary>
        /// Archivo seleccionado
        /// </summary>
        public string Archivo
        {
            get
            {
                return _archivo;
            }
            set
            {
                // Only a real change restarts loading. Setting the same path again leaves the
                // shown title and duration as they are and does not raise a new load.
                if (_archivo != value)
                {
                    _archivo = value;
                    OnCambioArchivo();
                }
            }
        }

        /// <summary>
        /// El archivo se selecciona desde una ventana alternativa en lugar del diálogo estándar
        /// </summary>
        public bool SeleccionArchivoPorUsuario
        {
            get;
            set;
        }
        /// <summary>
        /// Titulo del archivo
        /// </summary>
        public string Titulo
        {
            get
            {
                return this._lbTituloTexto.Text;
            }
        }
        /// <summary>
        /// Duracion del archivo
        /// </summary>
        public TimeSpan Duracion
        {
            get
            {
                return this._duracionPista;
            }
        }

        /// <summary>
        /// Filtro de tipos de archivos en el openfiledialog
        /// </summary>
        public string FiltroArchivos
        {
            get
            {
                // FiltroArchivos reads and writes the dialog's own filter. Because
                // CargarIdiomaActual sets the filter in the constructor, a value set from outside
                // must be assigned after construction to last.
                return _dialogoOpenFile.Filter;
            }
            set
            {
                _dialogoOpenFile.Filter = value;
            }
        }
        #endregion propiedades

        #region eventos
        public event EventHandler ArchivoSeleccionado;
        public event EventHandler ErrorArchivoAudio;
        public event EventHandler SeleccionarArchivoClick;
        #endregion eventos

        #region constructores
        public AudioPicker()
        {
            InitializeComponent();

            this._archivo = "";

            // Cancellation is supported so that a newer path can ask a running load to stop.
            // Progress is not reported because the work has no steps worth showing.
            this._bwCargaInfo = new BackgroundWorker();
            this._bwCargaInfo.WorkerSupportsCancellation = true;
            this._bwCargaInfo.WorkerReportsProgress = false;
            this._bwCargaInfo.DoWork += _bwCargaInfo_DoWork;
            this._bwCargaInfo.RunWorkerCompleted += _bwCargaInfo_RunWorkerCompleted;

            this._dialogoOpenFile = new OpenFileDialog();
            this._dialogoOpenFile.Multiselect = false;
            this._dialogoOpenFile.CheckFileExists = true;

            // This runs after InitializeComponent because it writes into designer-created labels
            // and the dialog. The three labels are then cleared so that their placeholder texts
            // never show before a file is loaded.
            CargarIdiomaActual();

            this._lbArchivo.Text = "";
            this._lbDuracionTexto.Text = "";
            this._lbTituloTexto.Text = "";
        }
        #endregion constructores

        #region eventos del backgroundworker cargainfo
        private void _bwCargaInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this._recargaPendiente)
            {
                this._recargaPendiente = false;
                this._lbTituloTexto.Text = "";
                this._lbDuracionTexto.Text = "";
                this._duracionPista = TimeSpan.Zero;
                if (!string.IsNullOrEmpty(this._archivo))
                {
                    this._bwCargaInfo.RunWorkerAsync(this._archivo);
                }
                return;
            }

            // Result is only read when the work was not cancelled. A cancelled run leaves Result
            // unset, and casting it would fail.
            if (!e.Cancelled)
            {
                // DoWork packs the result as [title, duration, valid] in that fixed order. Both
                // sides must change together.
                object[] res = e.Error == null ? (object[])e.Result : new object[] { "", TimeSpan.Zero, false };
                string tit = (string)res[0];
                TimeSpan dur = (TimeSpan)res[1];
                bool valido = (bool)res[2];

                if (valido)
                {
                    this._duracionPista = dur;
                    this._lbTituloTexto.Text = tit;
                    this._lbDuracionTexto.Text = string.Format("{0:hh\\:mm\\:ss}", dur);

                    // The path label is refreshed only once metadata has loaded, so a rejected
                    // file never replaces the path that was shown.
                    SetEtiquetaPathTexto(this._archivo);
                }
                else
                {
                    MessageBox.Show(GetString("UserControls.AudioPicker.MessageBox.ErrorArchivo.Text"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    OnErrorArchivoAudio();
                }
            }
            else
            {
                // A cancelled load clears title and duration, so stale values from an earlier file
                // are never paired with the new one.
                this._lbTituloTexto.Text = "";
                this._lbDuracionTexto.Text = "";
                this._duracionPista = TimeSpan.Zero;
            }
        }

        private void _bwCargaInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            // Checking the extension here accepts .ogg, even though the dialog filter lists only
            // mp3, wav and wma. A .ogg path can therefore arrive only by setting Archivo directly.
            List<string> archivosValidos = new List<string>(new String[] { ".mp3", ".wma", ".wav", ".ogg" });
            BackgroundWorker bw = (BackgroundWorker)sender;
            string path = (string)e.Argument;

            // Cancellation is checked before each slow metadata read, so a replaced path stops at
            // the next check instead of finishing stale work.
            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // A null path becomes an empty extension and is rejected as invalid rather than
            // throwing. ToLower makes a name such as "A.MP3" match ".mp3".
            string ext = Path.GetExtension(path ?? "").ToLower();

            if (!archivosValidos.Contains(ext))
            {
                e.Result = new object[] { "", TimeSpan.Zero, false };
                return;
            }

            int dur = MetaReader.DuracionAudio(path);

            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // The reader returns whole seconds. For example, 3725 becomes 01:02:05 in the duration
            // label.
            TimeSpan duracion = TimeSpan.FromSeconds(dur);
            string titulo = MetaReader.TituloAudio(path);

            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            e.Result = new object[] { titulo, duracion, true };
        }
        #endregion eventos del backgroundworker cargainfo

        #region eventos internos
        /// <summary>
        /// Evento al cambiarse el path del archivo
        /// </summary>
        private void OnCambioArchivo()
        {
            //Actualizo el openfiledialog
            this._dialogoOpenFile.FileName = this._archivo;

            //Cargo metadatos de archivo de audio
            if (this._bwCargaInfo.IsBusy)
            {
                // CancelAsync only asks the worker to stop. IsBusy can still be true right after
                // it, so the new load is started when the old run has ended.
                this._bwCargaInfo.CancelAsync();
                this._recargaPendiente = true;
                return;
            }

            // An empty path starts no load, and the previous title and duration labels are kept.
            if (!string.IsNullOrEmpty(this._archivo))
            {
                this._bwCargaInfo.RunWorkerAsync(this._archivo);
            }
        }
        
        private void SetEtiquetaPathTexto(string tx)
        {
            if (string.IsNullOrWhiteSpace(tx))
            {
                this._lbArchivo.Text = String.Empty;
                this._ttip.SetToolTip(_lbArchivo, String.Empty);
                return;
            }

            SizeF size = this._lbArchivo.CreateGraphics().MeasureString(tx, this._lbArchivo.Font);

            // The middle of the path is elided so that both the drive or root and the file name
            // stay visible. The full path is put in the tooltip.
            if (size.Width >= this._lbArchivo.Width)
            {
                //Obtengo el ancho medio de cada letra
                double anchoMedioLetra = (Math.Ceiling((double)size.Width / (double)tx.Length));
                //Obtengo la cantidad de letras que me caben en el label.
                int charSuspensividos = (int)Math.Floor((double)this._lbArchivo.Width / anchoMedioLetra);

                /*Le resto 3 para contar los caracteres que se usaran para el suspensivo pero esto puede provocar variaciones algunas veces 
                 en funcion a los caracteres que contenga el string*/
                int longitudMitadSuspensivos = (int)Math.Floor(((double)charSuspensividos - 3.0) / 2.0);

                String tx_inicio = tx.Substring(0, longitudMitadSuspensivos);
                String tx_final = tx.Substring(tx.Length - longitudMitadSuspensivos);

                this._lbArchivo.Text = string.Format("{0}...{1}", tx_inicio, tx_final);
            }
            else
            {
                this._lbArchivo.Text = tx;
            }
            this._ttip.SetToolTip(_lbArchivo, tx);
        }
        #endregion eventos internos

        #region eventos del formulario
        /// <summary>
        /// Evento de click en el boton seleccionar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btSeleccionarArchivo_Click(object sender, EventArgs e)
        {
            // Subscribers are notified before the dialog opens. When SeleccionArchivoPorUsuario is
            // set, they are expected to assign Archivo themselves.
            SeleccionarArchivoClick?.Invoke(this, EventArgs.Empty);

            if (SeleccionArchivoPorUsuario)
            {
                return; //Se seleccionó un archivo desde una ventana alternativa.
            }

            DialogResult res = this._dialogoOpenFile.ShowDialog();

            if(res == DialogResult.OK)
            {
                // Assigning Archivo starts the metadata load, but ArchivoSeleccionado is raised at
                // once. Titulo and Duracion may therefore still hold earlier values when handlers
                // read them.
                this.Archivo = this._dialogoOpenFile.FileName;
                this.OnArchivoSeleccionado();
            }
        }
        #endregion eventos del formulario

        #region otros eventos
        private void CargarIdiomaActual()
        {
            this._gboxArchivo.Text = base.GetString("UserControls._gboxarchivo.text");
            this._lbDuracionCaption.Text = base.GetString("UserControls._lbduracioncaption.text");
            this._lbTituloCaption.Text = base.GetString("UserControls._lbtitulocaption.text");
            this._btSeleccionarArchivo.Text = base.GetString("common.examinar");

            string filtro = string.Format("{0}|{1}",
                GetString("Common.OpenFileDialog.ArchivosAudio.Text"),
                "*.mp3; *.wav; *.wma");
            this._dialogoOpenFile.Filter = filtro;
        }

        /// <summary>
        /// Envia el evento de archivo seleccionado.
        /// </summary>
        private void OnArchivoSeleccionado()
        {
            ArchivoSeleccionado?.Invoke(this, EventArgs.Empty);
        }

        private void OnErrorArchivoAudio()
        {
            // Clearing here keeps the labels empty after an invalid file. The earlier path label
            // is not touched.
            this._lbTituloTexto.Text = "";
            this._lbDuracionTexto.Text = "";
            ErrorArchivoAudio?.Invoke(this, EventArgs.Empty);
        }
        #endregion otros eventos
    }
}
