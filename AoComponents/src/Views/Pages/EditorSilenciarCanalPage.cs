/*
 * Edits an AccionSilenciarCanal: lists the devices it mutes and lets the user replace them through
 * the target-device dialog from IAipServerDialogProvider. OnAccionChanged picks up a new action,
 * and every change is reported through OnAccionEdited.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Model;
using AoComponents.Model.Programaciones;
using AoComponents.Services;

namespace AoComponents.Views.Pages
{
    /// <summary>
    /// Edits a scheduled silence: the devices whose channel is muted.
    /// </summary>
    public class EditorSilenciarCanalPage : EditorAccionPage
    {
        private readonly IAipServerDialogProvider _dialogProvider;
        private readonly Label _lbCaption = new Label { AutoSize = true, Dock = DockStyle.Top };
        private readonly ListBox _listaDispositivos = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name", IntegralHeight = false };
        private readonly Button _btCambiarDispositivos = new Button { AutoSize = true, Dock = DockStyle.Bottom };
        private AccionSilenciarCanal _accionSilenciarCanal;

        public EditorSilenciarCanalPage(IAipServerDialogProvider dialogProvider)
        {
            _dialogProvider = dialogProvider;
            // The Fill list is added before the top and bottom docked controls so it takes only
            // the space they leave.
            Controls.Add(_listaDispositivos);
            Controls.Add(_lbCaption);
            Controls.Add(_btCambiarDispositivos);
            Size = new System.Drawing.Size(422, 452);

            _lbCaption.Text = GetString("edicionprogramacion.tipoaccion.silenciarcanal");
            _btCambiarDispositivos.Text = GetString("editoraccionpage.cambiardispositivos");
            _btCambiarDispositivos.Click += _btCambiarDispositivos_Click;
        }

        protected override void OnAccionChanged()
        {
            // Any other action type yields null, which empties the list and makes the change
            // button do nothing.
            _accionSilenciarCanal = Accion as AccionSilenciarCanal;
            ActualizarListaDispositivos();
            OnAccionEdited();
        }

        private void ActualizarListaDispositivos()
        {
            _listaDispositivos.BeginUpdate();
            _listaDispositivos.Items.Clear();
            if (_accionSilenciarCanal != null)
            {
                foreach (Dispositivo dispositivo in _accionSilenciarCanal.Dispositivos)
                    _listaDispositivos.Items.Add(dispositivo);
            }
            _listaDispositivos.EndUpdate();
        }

        private void _btCambiarDispositivos_Click(object sender, EventArgs e)
        {
            if (_accionSilenciarCanal == null)
                return;

            // The using block disposes the dialog whether or not it was accepted.
            using (var editorDeDispositivos = _dialogProvider.EditorDispositivosDestino())
            {
                // The dialog shows only players and starts with the action's current devices
                // selected, matched by MAC.
                editorDeDispositivos.SoloReproductores = true;
                editorDeDispositivos.MacsSeleccionadas = _accionSilenciarCanal.Dispositivos.Select(d => d.MAC).ToArray();

                if (DialogResult.OK == editorDeDispositivos.ShowDialog())
                {
                    // On OK the action's devices are replaced by the dialog's selection; on any
                    // other result they are left untouched.
                    _accionSilenciarCanal.Dispositivos.Clear();
                    foreach (Dispositivo dispositivo in editorDeDispositivos.Seleccionados)
                        _accionSilenciarCanal.Dispositivos.Add(dispositivo);

                    // The list and the edit notification are refreshed only after the model has
                    // changed.
                    ActualizarListaDispositivos();
                    OnAccionEdited();
                }
            }
        }
    }
}
