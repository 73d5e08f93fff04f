/*
 * A user control that lists remote folders in the left grid and the files of the selected folder
 * in the right grid, and passes folder create, rename and delete and file upload, download and
 * delete actions to a controller supplied through SetController. Any change of folder, whether
 * from a click or from CargarCarpetas restoring the previous choice, goes through
 * OnCarpetaSeleccionadaChanged, which rebinds the file grid and then refreshes the buttons. The
 * Ocupado flag locks every input and shows the progress bar while a multi-file deletion runs, and
 * the deletion's continuation clears it again. GetTextError checks folder names through the same
 * controller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers.GestorArchivos;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.UI;
using AoComponents.UI.Dialogs;
using TelveRel;
using TelveRel.Winforms;
using Evbeto.AIP;

namespace AoComponents.Views.Pages.GestorArchivos
{
    
    
    public partial class CarpetasArchivosPage : UserControlBase, ICarpetasArchivosPage, ICategoryPage,
        IView, ITextInputValidator
    {
        /// <summary>
        /// Set by SetController and cleared by DisposeController. Every action handler and
        /// GetTextError dereferences it, so it must be set before the user can use the page.
        /// </summary>
        private ICarpetasArchivosPageController _controller;

        private IEnumerable<RemoteFolder> Carpetas
        {
            get
            {
                // Lazy projection of every folder row back to its RemoteFolder. It rescans the
                // grid's current rows each time it is enumerated.
                return _gridViewFolders.Rows
                    .Cast<DataGridViewRow>()
                    .Select(row => row.GetRemoteFolder());
            }
        }

        private RemoteFolder CarpetaSeleccionada
        {
            get
            {
                var row = _gridViewFolders.FirstSelectedRow();
                // Null when no folder row is selected.
                return row?.GetRemoteFolder();
            }
            set
            {
                // Rows are matched by Name, not by reference, so a folder object taken from the
                // previous data source still finds its row after the grid is rebound. When the
                // grid has no rows the lambda never runs, so a null value is not dereferenced in
                // that case.
                var buscado = _gridViewFolders.Rows
                    .Cast<DataGridViewRow>()
                    .Where(r => r.GetRemoteFolder().Name == value.Name)
                    .FirstOrDefault();

                // Selection is cleared first so that when no row matches, nothing stays selected
                // and the file grid ends up empty.
                _gridViewFolders.ClearSelection();
                if (buscado != null)
                {
                    buscado.Selected = true;
                }
                // Raised even when the selection did not change, so files and buttons always
                // reflect the rows just bound.
                OnCarpetaSeleccionadaChanged();
            }
        }

        private IEnumerable<ArchivoVisualModel> ItemsSeleccionados
        {
            get
            {
                // Rescans the grid on each enumeration. Rows bound to anything other than
                // ArchivoVisualModel yield null.
                return _gridViewFiles.Rows
                    .Cast<DataGridViewRow>()
                    .Where(row => row.Selected)
                    .Select(row => row.DataBoundItem as ArchivoVisualModel);
            }
        }

        private bool _ocupado;
        private bool Ocupado
        {
            get { return _ocupado; }
            // Repeated values are ignored, so OnOcupadoChanged runs only on a real transition.
            set
            {
                if (_ocupado == value)
                {
                    return;
                }
                _ocupado = value;
                OnOcupadoChanged();
            }
        }

        public Size SizeHint
        {
            get { return MinimumSize; }
        }

        private void OnOcupadoChanged()
        {
            // While busy, both button panels and both grids are disabled, so the selected folder
            // cannot change during a running operation.
            flowLayoutPanel1.Enabled = !Ocupado;
            flowLayoutPanel3.Enabled = !Ocupado;
            _gridViewFolders.Enabled = !Ocupado;
            _gridViewFiles.Enabled = !Ocupado;
            _progressbar.Visible = Ocupado;
        }

        public CarpetasArchivosPage()
        {
            InitializeComponent();

            // en runtime añadimos el evento porque el cambio de filas genera evento which is silly
            _gridViewFolders.Click += _gridViewFolders_Click;
            // F2 in the folder grid starts the same rename as the context menu item.
            _gridViewFolders.KeyDown += _foldersList_KeyDown;

            // Both columns read the Name property of the bound visual models.
            _colFolderName.DataPropertyName = "Name";

            _gridViewFiles.Click += _gridViewFiles_Click;
            _colFileName.DataPropertyName = "Name";
        }

        public void CargarCarpetas(IEnumerable<RemoteFolder> folders)
        {
            // The current selection is read before DataSource is replaced, because rebinding
            // replaces the rows. Example: with "B" selected and a new list A, B, C, B is
            // reselected by name; if B is gone, nothing is selected; with nothing selected, A is
            // chosen.
            var carpetaActual = CarpetaSeleccionada ?? folders.FirstOrDefault();
            var carpetasModel = folders
                .Select(m => new FolderVisualModel {Folder = m});
            // ToArray fixes the projection so the grid binds to one set of model objects instead
            // of re-running the Select.
            _gridViewFolders.DataSource = carpetasModel.ToArray();

            CarpetaSeleccionada = carpetaActual;
        }

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            _controller = (ICarpetasArchivosPageController)controller;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _colFolderName.HeaderText = GetString("common.carpetas");
            _colFileName.HeaderText = GetString("common.archivos");
            _btNuevaCarpeta.Text = GetString("carpetasarchivospage.lannetor.nuevacarpeta.title");
            _renombrarCarpetaContextMenuItem.Text = GetString("carpetasarchivospage.lannetor.editarcarpeta.title");
            _borrarCarpetaContextMenuItem.Text = GetString("carpetasarchivospage.borrarcarpeta.text");
            _btBorrarArchivo.Text = GetString("common.borrar");
            _btDescargarArchivo.Text = GetString("common.descargar");
            _btEnviarArchivo.Text = GetString("common.enviar");
        }

        private void _gridViewFolders_Click(object sender, EventArgs e)
        {
            // Clicks that leave no folder row selected do not trigger a reload.
            if (CarpetaSeleccionada == null)
            {
                return;
            }
            OnCarpetaSeleccionadaChanged();
        }

        private void OnCarpetaSeleccionadaChanged()
        {
            // The file list is rebound before the button refreshes, so the file buttons see the
            // new file grid's selection.
            CargarListaArchivosParaCarpetaSeleccionada();
            RefrescarBotonesParaCarpetas();
            RefrescarBotonesParaArchivos();
        }

        private void CargarListaArchivosParaCarpetaSeleccionada()
        {
            // With no selected folder the null-conditional chain yields null, which clears the
            // file grid. Otherwise each file name is wrapped in an ArchivoVisualModel.
            _gridViewFiles.DataSource = CarpetaSeleccionada
                ?.Files
                .Select(name => new ArchivoVisualModel {Name = name})
                .ToArray();
        }

        private void RefrescarBotonesParaCarpetas()
        {
            var haySeleccion = _gridViewFolders.SelectedRows.Count > 0;
            _borrarCarpetaContextMenuItem.Enabled = haySeleccion;
            _renombrarCarpetaContextMenuItem.Enabled = haySeleccion;
            // Sending needs a target folder, so the send button follows the folder selection, not
            // the file selection.
            _btEnviarArchivo.Enabled = haySeleccion;
        }

        private void _gridViewFiles_Click(object sender, EventArgs e)
        {
            RefrescarBotonesParaArchivos();
        }

        private void RefrescarBotonesParaArchivos()
        {
            var haySeleccion = _gridViewFiles.SelectedRows.Count > 0;
            
            // Delete and download are enabled when one or more file rows are selected.
            _btBorrarArchivo.Enabled = haySeleccion;
            _btDescargarArchivo.Enabled = haySeleccion;
        }

        private void _btBorrarArchivo_Click(object sender, EventArgs e)
        {
            if (!ItemsSeleccionados.Any())
            {
                return;
            }

            // Names are captured once so the messages below use a fixed count.
            var names = ItemsSeleccionados
                .Select(item => item.Name)
                .ToArray();

            var title = GetString("carpetasarchivospage.lannetor.borrandoarchivo.title");
            // One file gets a message naming it. Two or more get a generic message.
            var message = names.Length == 1
                ? GetString("gestor_archivos_remotos_borrar_un_archivo", names.First())
                : GetString("gestor_archivos_remotos_borrar_archivos_seleccionados");

            if (!PreguntarYesNoExclamacion(title, message))
            {
                return;
            }

            Ocupado = true;
            // The lambda reads CarpetaSeleccionada each time it is called. The folder grid is
            // disabled while Ocupado, so the name cannot change mid-run.
            var procesoBorrado = DeleteRemoteFilesProcess.Create(ItemsSeleccionados.ToArray(),
                filename => _controller.BorrarArchivo(CarpetaSeleccionada.Name, filename));

            procesoBorrado.RunAndGetFailures()
                .ContinueOnUI(t =>
                {
                    Ocupado = false;
                    // The task result is the number of files whose deletion failed. Zero means all
                    // succeeded and nothing is shown.
                    var failures = t.Result;
                    if (failures == 0)
                    {
                        return;
                    }

                    // Example: one selected file failing gives the single-file message. Three
                    // selected with one failure gives plural_uno. Three selected with two failures
                    // gives plural_varios formatted with 2.
                    var messageForErrors = names.Length == 1
                        ? GetString("gestor_archivos_remotos_error_borrado_uno")
                        : failures == 1
                            ? GetString("gestor_archivos_remotos_error_borrados.text_plural_uno")
                            : GetString("gestor_archivos_remotos_error_borrados.text_plural_varios", failures);

                    if (failures > 0)
                    {
                        MessageBox.Show(messageForErrors, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                });
        }

        /// <summary>
        /// Used only for folder deletion errors, under the folder deletion title.
        /// </summary>
        private void MostrarErrorBorrando(string texto)
        {
            var titulo = GetString("CarpetasArchivosPage.lannetor.borrandocarpeta.title");
            ServiceLocator.Instancia().Resolve<IUserDialogService>().ShowAsteriskMessage(titulo, texto);
        }

        private bool PreguntarYesNoExclamacion(string titulo, string texto)
        {
            // True only when the user picks Yes. Closing the box counts as No.
            return MessageBox.Show(texto, titulo, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)
                   == DialogResult.Yes;
        }

        private void _btCrearCarpeta_Click(object sender, EventArgs e)
        {
            var title = GetString("carpetasarchivospage.lannetor.nuevacarpeta.title");
            // An empty original name means a cancelled dialog returns "", which the whitespace
            // check below turns into a no-op.
            var nombreFinal = PreguntarUsuarioNombreCarpeta(title, "");
            if (string.IsNullOrWhiteSpace(nombreFinal))
            {
                return;
            }

            _controller.CrearCarpeta(nombreFinal);
        }

        private string PreguntarUsuarioNombreCarpeta(string titulo, string nombreOriginal)
        {
            // Input is capped at 128 characters and prefilled with nombreOriginal.
            using (var textInput = ServiceLocator.Instancia().Resolve<ICommonDialogs>().GetTextInput(this))
            {
                textInput.Title = titulo;
                textInput.Caption = GetString("common.nombre");
                textInput.InputMaxLength = 128;
                textInput.Data = nombreOriginal;

                textInput.Show();
                if (textInput.DialogResult != true)
                {
                    // A cancelled dialog returns the original name unchanged, so callers treat
                    // "same as before" as nothing to do.
                    return nombreOriginal;
                }

                // Trimmed the same way GetTextError trims, so the validated text and the returned
                // name agree.
                var name = textInput.Data.Trim();
                return name;
            }
        }

        private void _btBorrarCarpeta_Click(object sender, EventArgs e)
        {
            var nombre = CarpetaSeleccionada?.Name;
            if (nombre == null)
            {
                return;
            }
            var title = GetString("CarpetasArchivosPage.lannetor.borrandocarpeta.title");
            var text = GetString("carpetasarchivospage.lannetor.borrarcarpeta_x.text", nombre);
            if (!PreguntarYesNoExclamacion(title, text))
            {
                return;
            }

            // Only RemoteFileNotFoundException is turned into a message. Any other exception from
            // the controller propagates to the click handler's caller.
            try
            {
                _controller.BorrarCarpeta(nombre);
            }
            catch (RemoteFileNotFoundException)
            {
                MostrarErrorBorrando(GetString("carpetasarchivospage.error.archivonoencontrado.text"));
            }
        }

        private void _btEnviarArchivo_Click(object sender, EventArgs e)
        {
            // The filter has the form "description|patterns", which limits the dialog to mp3, wav,
            // ogg and m4a files.
            string filtroAudios = string.Format("{0} (*.mp3, *.wav, *.ogg, *.m4a)|*.mp3;*.wav;*.ogg;*.m4a",
                GetString("common.openfiledialog.archivosaudio.text"));

            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = GetString("carpetasarchivospage.lannetor.enviararchivo.title");
                openFileDialog.Filter = filtroAudios;
                openFileDialog.Multiselect = true;
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Each chosen file is sent separately, in dialog order, to the currently selected
                // folder.
                foreach (var filepath in openFileDialog.FileNames)
                {
                    _controller.EnviarArchivo(CarpetaSeleccionada.Name, filepath);
                }                
            }
        }

        private void _btDescargarArchivo_Click(object sender, EventArgs e)
        {
            using (var dialogo = new FolderBrowserDialog())
            {
                if (dialogo.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // One destination directory is used for every selected file, and each is
                // downloaded with its own controller call.
                var itemsSeleccionados = ItemsSeleccionados.Select(item => item.Name);
                foreach (var nombreArchivo in itemsSeleccionados)
                {
                    _controller.DescargarArchivo(CarpetaSeleccionada.Name, nombreArchivo, dialogo.SelectedPath);
                }
            }
        }

        private void _btRenombrarCarpeta_Click(object sender, EventArgs e)
        {
            RenombrarCarpetaActual();
        }

        private void RenombrarCarpetaActual()
        {
            var nombreOriginal = CarpetaSeleccionada?.Name;
            if (nombreOriginal == null)
            {
                return;
            }

            var titulo = GetString("carpetasarchivospage.lannetor.editarcarpeta.title");
            var nuevoNombre = PreguntarUsuarioNombreCarpeta(titulo, nombreOriginal);
            // Example: renaming "Musica" and entering " Musica " trims to "Musica", equal to the
            // original, so no call is made. Cancel and empty input also stop here.
            if (string.IsNullOrEmpty(nuevoNombre) || nuevoNombre == nombreOriginal)
            {
                return;
            }

            _controller.RenombrarCarpeta(nombreOriginal, nuevoNombre);
        }

        private void _foldersList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                RenombrarCarpetaActual();
            }
        }

        private void _btAbrirMenu_Click(object sender, EventArgs e)
        {
            // The point is in button coordinates, so the menu opens just below the button's left
            // edge.
            _contextMenuFolders.Show(_btAbrirMenu, new System.Drawing.Point(0, _btAbrirMenu.Height));
        }

        public string GetTextError(string text)
        {
            // Trimmed first, so "  A " is checked as "A".
            text = text.Trim();
            // Validity is checked before existence, so an invalid name reports only the
            // invalid-name message.
            if (!_controller.EsNombreValidoParaCarpeta(text))
            {
                return GetString("carpetasarchivospage.lannetor.editarcarpeta.nombrecarpeta_novalido");
            }

            if (_controller.ExisteNombreCarpeta(text))
            {
                return GetString("carpetasarchivospage.lannetor.editarcarpeta.nombrecarpeta_existe");
            }

            // Null signals the name is acceptable. Otherwise a localized error text is returned.
            return null;
        }
    }
}
