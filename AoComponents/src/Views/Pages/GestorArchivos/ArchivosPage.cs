/*
 * Shows a list of file names from a controller in a grid and offers three actions on it: send
 * audio files, download the selected files to a folder, and delete the selected files. The grid is
 * bound to a BindingList, so the controller's calls to CargarListaArchivos and BorrarArchivo
 * change what the grid shows. The button handlers pass the work to the controller that
 * SetController stores. A delete runs through DeleteRemoteFilesProcess. While it runs, the
 * _borrando flag locks the controls and shows a marquee bar, and a continuation clears the flag
 * and reports the result.
 */
using AoComponents.Controllers.GestorArchivos;
using AoComponents.Helpers;
using AoComponents.UI;
using TelveRel;
using TelveRel.Winforms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.GestorArchivos
{
    public class ArchivosPage : UserControlBase, IArchivosPage
    {
        /// <summary>
        /// This is the grid's data source, so Add, Remove and Clear on it are what change the
        /// visible rows.
        /// </summary>
        private BindingList<ArchivoVisualModel> _listaArchivos = new BindingList<ArchivoVisualModel>();
        private IArchivosPageController _controller;
        /// <summary>
        /// This is true only between the delete confirmation and the delete continuation, and
        /// ActualizarEstadoControles reads it to lock the page.
        /// </summary>
        private bool _borrando;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _btBorrar;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _btEnviar;
        private Button _btDescargar;
        private ReadonlyGridView _gridViewArchivos;
        private DataGridViewTextBoxColumn _colNombre;
        private ProgressBar _progressbar;

        private bool HayItemsSeleccionados => _gridViewArchivos.SelectedRows.Count > 0;
        private IEnumerable<ArchivoVisualModel> ItemsSeleccionados
        {
            // The selection is read lazily each time this is enumerated. A row whose bound item is
            // not an ArchivoVisualModel yields null.
            get { return _gridViewArchivos.SelectedRows.Cast<DataGridViewRow>().Select(row => row.DataBoundItem as ArchivoVisualModel); }
        }
        public Size SizeHint
        {
            // InitializeComponent sets MinimumSize to 360x360, so this hint matches the designed
            // size.
            get { return MinimumSize; }
        }

        public ArchivosPage()
        {
            InitializeComponent();

            // Button enabling follows the selection, but it is recomputed only when the grid is
            // clicked or the list is reloaded.
            _gridViewArchivos.Click += _listaArchivos_SelectedIndexChanged;

            _gridViewArchivos.DataSource = _listaArchivos;
            // The only designed column shows the Name property of each bound model.
            _colNombre.DataPropertyName = nameof(ArchivoVisualModel.Name);
        }

        public void BorrarArchivo(string nombre)
        {
            // Exactly one item must have this name. Single throws InvalidOperationException if
            // there is none or more than one.
            var item = _listaArchivos.Single(i => i.Name == nombre);
            _listaArchivos.Remove(item);
        }

        public void CargarListaArchivos(IEnumerable<string> nombresArchivos)
        {
            _listaArchivos.Clear();
            foreach (var archivo in nombresArchivos)
            {
                var archivoVisual = new ArchivoVisualModel() { Name = archivo };
                _listaArchivos.Add(archivoVisual);
            }
            ActualizarEstadoControles();
        }

        public void DisposeController()
        {
            // The button handlers call _controller directly, so SetController must run again
            // before any of them is used.
            _controller = null;
        }

        public void InformarBorrandoArchivo(string nombre)
        {
            var item = _listaArchivos.Single(i => i.Name == nombre);
            item.Deleting = true;
        }

        public void InformarFalloBorrado(string nombre)
        {
            MessageBox.Show(
                GetString("gestor_archivos_remotos_error_borrado", nombre),
                Text,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        public void SetController(object controlador)
        {
            // The cast throws InvalidCastException if the argument does not implement
            // IArchivosPageController.
            _controller = (IArchivosPageController)controlador;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            // These localized strings replace the placeholder texts that InitializeComponent sets.
            _btBorrar.Text = GetString("common.borrar");
            _btEnviar.Text = GetString("common.enviar");
            _btDescargar.Text = GetString("common.descargar");

            _colNombre.HeaderText = GetString("common.nombre");
        }

        private void _btBorrar_Click(object sender, EventArgs e)
        {
            var nombres = ItemsSeleccionados.Select(item => item.Name).ToArray();
            if (nombres.Length == 0)
            {
                return;
            }

            // With one row selected, the prompt names the file. With three selected, the generic
            // plural prompt is shown.
            var message = nombres.Length == 1 ? GetString("gestor_archivos_remotos_borrar_un_archivo", nombres.First()) : GetString("gestor_archivos_remotos_borrar_archivos_seleccionados");
            if (MessageBox.Show(
                message,
                GetString("gestor_archivos_remotos_borrar_archivos.title"),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }

            // The flag is set before the controls are refreshed, so the grid and buttons are
            // disabled and the bar is shown for the whole run.
            _borrando = true;
            ActualizarEstadoControles();

            // The selection is read again here, after the dialog, and each item's name goes to the
            // controller's BorrarArchivo.
            var process =
                DeleteRemoteFilesProcess.Create(ItemsSeleccionados.ToArray(), nombre => _controller.BorrarArchivo(nombre));

            process.RunAndGetFailures().ContinueOnUI(t =>
            {
                // The lock is cleared before any message box opens, so the page is usable again
                // even when errors are reported.
                _borrando = false;
                ActualizarEstadoControles();

                var cantidadLogrado = t.Result;
                if (cantidadLogrado == 0) return;

                // If the task result is 0, nothing is shown. If it is 1 with several files
                // selected, the plural single-item text is used. If it is 3, that count goes into
                // the plural text.
                var msg = nombres.Length == 1 ?
                    GetString("gestor_archivos_remotos_error_borrado_uno") :
                    cantidadLogrado == 1 ?
                    GetString("gestor_archivos_remotos_error_borrados.text_plural_uno") :
                    GetString("gestor_archivos_remotos_error_borrados.text_plural_varios", cantidadLogrado);

                if (cantidadLogrado > 0)
                    MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            });
        }

        private void _btDescargar_Click(object sender, EventArgs e)
        {
            using (var browserDialog = new FolderBrowserDialog())
            {
                if (browserDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Each selected name gets its own controller call, all to the same chosen folder.
                // Cancelling the dialog sends nothing.
                foreach (var item in ItemsSeleccionados.Select(item =>item.Name))
                {
                    _controller.DescargarArchivoADirectorio(item, browserDialog.SelectedPath);
                }

            }
        }

        private void _btEnviar_Click(object sender, EventArgs e)
        {
            // The filter has the form "description|patterns" and accepts only these four audio
            // extensions.
            var filtroArchivosAudio = $"{GetString("common.openfiledialog.archivosaudio.text")} (*.mp3, *.wav, *.ogg, *.m4a)|*.mp3;*.wav;*.ogg;*.m4a";
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = filtroArchivosAudio;
                openFileDialog.Title = GetString("gestor_archivos_remotos_seleccione_para_enviar");
                openFileDialog.Multiselect = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (var archivo in openFileDialog.FileNames)
                    {
                        _controller.EnviarArchivo(archivo);
                    }
                }
            }
        }

        private void _listaArchivos_SelectedIndexChanged(object sender, EventArgs e)
        {
            ActualizarEstadoControles();
        }

        private void ActualizarEstadoControles()
        {
            // For example, with no delete running and two rows selected, Borrar and Descargar are
            // enabled. Enviar depends only on the flag, not on the selection.
            _btBorrar.Enabled = !_borrando && HayItemsSeleccionados;
            _btDescargar.Enabled = !_borrando && HayItemsSeleccionados;
            _btEnviar.Enabled = !_borrando;
            _gridViewArchivos.Enabled = !_borrando;
            _gridViewArchivos.UseWaitCursor = _borrando;
            _progressbar.Visible = _borrando;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has three rows: the grid spans both columns in row 0, the progress bar spans
        /// row 1, and row 2 holds the Enviar/Descargar panel on the left and Borrar on the right.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            _btBorrar = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _btEnviar = new Button();
            _btDescargar = new Button();
            _gridViewArchivos = new ReadonlyGridView();
            _colNombre = new DataGridViewTextBoxColumn();
            _progressbar = new ProgressBar();
            tableLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_gridViewArchivos).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(_btBorrar, 1, 2);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 0, 2);
            tableLayoutPanel1.Controls.Add(_gridViewArchivos, 0, 0);
            tableLayoutPanel1.Controls.Add(_progressbar, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(360, 360);
            tableLayoutPanel1.TabIndex = 4;
            // 
            // _btBorrar
            // 
            _btBorrar.Anchor = AnchorStyles.Right;
            _btBorrar.Location = new Point(282, 329);
            _btBorrar.Name = "_btBorrar";
            _btBorrar.Size = new Size(75, 23);
            _btBorrar.TabIndex = 5;
            _btBorrar.Text = "Borrar";
            _btBorrar.UseVisualStyleBackColor = true;
            _btBorrar.Click += _btBorrar_Click;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flowLayoutPanel1.Controls.Add(_btEnviar);
            flowLayoutPanel1.Controls.Add(_btDescargar);
            flowLayoutPanel1.Location = new Point(3, 325);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(242, 30);
            flowLayoutPanel1.TabIndex = 6;
            // 
            // _btEnviar
            // 
            _btEnviar.Location = new Point(3, 3);
            _btEnviar.Name = "_btEnviar";
            _btEnviar.Size = new Size(75, 23);
            _btEnviar.TabIndex = 7;
            _btEnviar.Text = "Enviar";
            _btEnviar.UseVisualStyleBackColor = true;
            _btEnviar.Click += _btEnviar_Click;
            // 
            // _btDescargar
            // 
            _btDescargar.Location = new Point(84, 3);
            _btDescargar.Name = "_btDescargar";
            _btDescargar.Size = new Size(75, 23);
            _btDescargar.TabIndex = 9;
            _btDescargar.Text = "Descargar";
            _btDescargar.UseVisualStyleBackColor = true;
            _btDescargar.Click += _btDescargar_Click;
            // 
            // _gridViewArchivos
            // 
            _gridViewArchivos.AllowUserToAddRows = false;
            _gridViewArchivos.AllowUserToDeleteRows = false;
            _gridViewArchivos.AllowUserToResizeRows = false;
            _gridViewArchivos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _gridViewArchivos.BackgroundColor = SystemColors.Window;
            _gridViewArchivos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _gridViewArchivos.Columns.AddRange(new DataGridViewColumn[] { _colNombre });
            tableLayoutPanel1.SetColumnSpan(_gridViewArchivos, 2);
            _gridViewArchivos.Location = new Point(3, 3);
            _gridViewArchivos.Name = "_gridViewArchivos";
            _gridViewArchivos.ReadOnly = true;
            _gridViewArchivos.RowHeadersVisible = false;
            _gridViewArchivos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _gridViewArchivos.Size = new Size(354, 300);
            _gridViewArchivos.TabIndex = 8;
            // 
            // _colNombre
            // 
            _colNombre.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _colNombre.HeaderText = "_NBOMBRE_";
            _colNombre.Name = "_colNombre";
            _colNombre.ReadOnly = true;
            // 
            // _progressbar
            // 
            _progressbar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.SetColumnSpan(_progressbar, 2);
            _progressbar.Location = new Point(3, 305);
            _progressbar.MarqueeAnimationSpeed = 10;
            _progressbar.Name = "_progressbar";
            _progressbar.Size = new Size(354, 16);
            _progressbar.Style = ProgressBarStyle.Marquee;
            _progressbar.TabIndex = 9;
            // 
            // ArchivosPage
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            MinimumSize = new Size(360, 360);
            Name = "ArchivosPage";
            Size = new Size(360, 360);
            tableLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)_gridViewArchivos).EndInit();
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Each row's bound item holds the file name that the page uses for lookups and display, plus a
    /// Deleting flag that InformarBorrandoArchivo sets.
    /// </summary>
    internal class ArchivoVisualModel : ObservableObject
    {
        private bool _deleting;

        public bool Deleting
        {
            get { return _deleting; }
            set { SetValue(ref _deleting, value, nameof(Deleting)); }
        }

        /// <summary>
        /// BorrarArchivo and InformarBorrandoArchivo match items by this exact string.
        /// </summary>
        public string Name { get; set; }
    }
}
