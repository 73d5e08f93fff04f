/*
 * A small modal form of four radio options picks where new tracks come from; OK runs the matching
 * static picker, which opens its own dialog and returns paths, and stores them in Pistas. The
 * static pickers can also be called alone, with no form. Each returns an empty array when its
 * dialog is cancelled.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AoComponents.UI.Dialogs;
using TelveRel;
using TelveRel.Localization;
using ZenteTo;

namespace AoComponents.Views
{
    /// <summary>
    /// Chooses where new tracks come from (audio files, a folder, a playlist of the program or an
    /// M3U file) and then asks for them; Pistas holds the paths chosen.
    /// </summary>
    public class SeleccionFuentePistasDialog : Form
    {
        /// <summary>
        /// Serves twice: as the open-file filter pattern, and, split on ';' with '*' trimmed, as
        /// the list ".mp3", ".wma", ".wav", ".ogg" that the folder picker matches extensions
        /// against.
        /// </summary>
        private const string ExtensionesAudio = "*.mp3;*.wma;*.wav;*.ogg";

        /// <summary>
        /// Checked from the start so one option is always selected; the four share one panel, which
        /// makes them exclusive.
        /// </summary>
        private readonly RadioButton _opArchivos = new RadioButton { AutoSize = true, Checked = true };
        private readonly RadioButton _opCarpeta = new RadioButton { AutoSize = true };
        private readonly RadioButton _opPlaylist = new RadioButton { AutoSize = true };
        private readonly RadioButton _opM3u = new RadioButton { AutoSize = true };
        private readonly Button _btAceptar = new Button();
        /// <summary>
        /// Closes the form on click with Cancel; the OK button has no DialogResult, so its Click
        /// handler fills Pistas before closing.
        /// </summary>
        private readonly Button _btCancelar = new Button { DialogResult = DialogResult.Cancel };

        public SeleccionFuentePistasDialog()
        {
            var opciones = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            opciones.Controls.AddRange(new Control[] { _opArchivos, _opCarpeta, _opPlaylist, _opM3u });
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // The panel flows right to left, so Cancelar, added first, sits rightmost and Aceptar
            // to its left.
            botones.Controls.Add(_btCancelar);
            botones.Controls.Add(_btAceptar);
            Controls.Add(opciones);
            Controls.Add(botones);
            Padding = new Padding(8);
            ClientSize = new System.Drawing.Size(280, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btAceptar;
            CancelButton = _btCancelar;
            _btAceptar.Click += _btAceptar_Click;
        }

        /// <summary>
        /// Starts empty, not null, so reading it after Cancel gives no tracks.
        /// </summary>
        public string[] Pistas { get; private set; } = new string[0];

        private static IStringResources Resources => IocContainer.Current.Resolve<IStringResources>();

        /// <summary>
        /// The last branch covers M3U. OK is set even when the inner picker was cancelled, so a
        /// caller may get OK with an empty Pistas.
        /// </summary>
        private void _btAceptar_Click(object sender, EventArgs e)
        {
            if (_opArchivos.Checked)
                Pistas = GetPistasDesdeArchivo();
            else if (_opCarpeta.Checked)
                Pistas = GetPistasDesdeCarpeta();
            else if (_opPlaylist.Checked)
                Pistas = GetPistasDesdePlaylist();
            else
                Pistas = GetPistasDesdeM3u();
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = Resources.GetString("common.seleccionar");
            _opArchivos.Text = Resources.GetString("seleccionfuentepistasdlg._opplaylistarchivos.text");
            _opCarpeta.Text = Resources.GetString("seleccionfuentepistasdlg._opplaylistcarpeta.text");
            _opPlaylist.Text = Resources.GetString("seleccionfuentepistasdlg._opplaylistplaylist.text");
            _opM3u.Text = Resources.GetString("seleccionfuentepistasdlg._opplaylistm3u.text");
            _btAceptar.Text = Resources.GetString("common.aceptar");
            _btCancelar.Text = Resources.GetString("common.cancelar");
        }

        /// <summary>
        /// The audio files picked; none when the user cancels.
        /// </summary>
        public static string[] GetPistasDesdeArchivo()
        {
            using (var dialog = new OpenFileDialog { Multiselect = true })
            {
                // Gives a filter of the form "<text>
                // (*.mp3;*.wma;*.wav;*.ogg)|*.mp3;*.wma;*.wav;*.ogg": the part before '|' is
                // shown, the part after filters.
                dialog.Filter = $"{Resources.GetString("common.openfiledialog.archivosaudio.text")} ({ExtensionesAudio})|{ExtensionesAudio}";
                // With Multiselect, FileNames holds every selected path.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : new string[0];
            }
        }

        /// <summary>
        /// The audio files of the folder picked, in name order.
        /// </summary>
        public static string[] GetPistasDesdeCarpeta()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return new string[0];
                // E.g. "*.mp3" becomes ".mp3", the form Path.GetExtension returns.
                var extensiones = ExtensionesAudio.Split(';').Select(x => x.TrimStart('*')).ToArray();
                // Only files directly in the folder are read, not subfolders. Extensions are
                // lowercased first, so "SONG.MP3" matches ".mp3".
                return Directory.GetFiles(dialog.SelectedPath)
                    .Where(f => extensiones.Contains(Path.GetExtension(f).ToLowerInvariant()))
                    .OrderBy(f => f)
                    .ToArray();
            }
        }

        /// <summary>
        /// The tracks of one of the program's playlists.
        /// </summary>
        public static string[] GetPistasDesdePlaylist()
        {
            var listas = ZenteToProvider.GetInstance().DataSet.ListasReproduccion;
            using (var dialog = new ListaSeleccionDialog())
            {
                dialog.Titulo = Resources.GetString("listaplaylistfrm.text");
                dialog.Items = listas.Select(lista => lista.Nombre).ToArray();
                if (dialog.ShowDialog() != DialogResult.OK)
                    return new string[0];
                // Matched by name, so when two playlists share a name the first one is taken.
                var elegida = listas.First(lista => lista.Nombre == (string)dialog.SelectedItem);
                // Each track's Path, in the order the playlist's rows are returned.
                return elegida.GetPistasListasReproduccionRows().Select(pista => pista.Path).ToArray();
            }
        }

        /// <summary>
        /// The tracks of the M3U file picked.
        /// </summary>
        public static string[] GetPistasDesdeM3u()
        {
            using (var dialog = new OpenFileDialog { Filter = "M3U (*.m3u)|*.m3u" })
            {
                // The paths the parsed M3U file yields through GetRutas.
                return dialog.ShowDialog() == DialogResult.OK
                    ? M3UFactory.FromFile(dialog.FileName).GetRutas().ToArray()
                    : new string[0];
            }
        }
    }
}
