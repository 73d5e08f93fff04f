/*
 * Lays out a two-column table with the server combo, a hint row, the extension box, two password
 * boxes and a link, over a button row. Every user action is passed to
 * IAsignarServidorSipController: a change in the combo or in any of the three text boxes asks it
 * to refresh, Accept asks it to apply, and the link asks it to open the device configuration.
 * Servers and SelectedServer pass straight through to the combo. Because setting Servers clears
 * the combo and drops any selection, the list has to be set first. Error entries keyed User and
 * Password are shown at the extension box and at the repeat box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AoComponents.Controllers;

namespace AoComponents.Views
{
    /// <summary>
    /// Chooses the SIP server of a player (a gate, the custom one it has, or none) and, for a
    /// gate, its extension and password. Accept is enabled while there are no errors.
    /// </summary>
    public class AsignarServidorSipDialog : DialogBase, IAsignarServidorSipView
    {
        private readonly Label _lbServidor = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly ComboBox _cboxServidores = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        /// <summary>
        /// A zero height means no height limit, so the hint wraps at 380 pixels and grows
        /// downwards.
        /// </summary>
        private readonly Label _lbHint = new Label { AutoSize = true, MaximumSize = new Size(380, 0) };
        private readonly Label _lbUsuario = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _txUsuario = new TextBox { Dock = DockStyle.Fill };
        private readonly Label _lbPassword = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _txPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly Label _lbPasswordRepeat = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _txPasswordRepeat = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly LinkLabel _lnkConfiguracion = new LinkLabel { AutoSize = true };
        private readonly Button _btAceptar = new Button { AutoSize = true };
        private readonly Button _btCancelar = new Button { AutoSize = true };
        private object[] _servers = new object[0];

        public AsignarServidorSipDialog()
        {
            var tabla = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            tabla.ColumnStyles.Add(new ColumnStyle());
            // The first column keeps the default AutoSize style and fits the widest label, and the
            // second takes all the remaining width.
            tabla.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tabla.Controls.Add(_lbServidor, 0, 0);
            tabla.Controls.Add(_cboxServidores, 1, 0);
            tabla.Controls.Add(_lbHint, 0, 1);
            tabla.SetColumnSpan(_lbHint, 2);
            tabla.Controls.Add(_lbUsuario, 0, 2);
            tabla.Controls.Add(_txUsuario, 1, 2);
            tabla.Controls.Add(_lbPassword, 0, 3);
            tabla.Controls.Add(_txPassword, 1, 3);
            tabla.Controls.Add(_lbPasswordRepeat, 0, 4);
            tabla.Controls.Add(_txPasswordRepeat, 1, 4);
            // Like the hint, the link spans both columns so that its text is not squeezed into the
            // label column.
            tabla.Controls.Add(_lnkConfiguracion, 0, 5);
            tabla.SetColumnSpan(_lnkConfiguracion, 2);
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // Cancel goes in first, so the right-to-left flow puts it at the far right.
            botones.Controls.Add(_btCancelar);
            botones.Controls.Add(_btAceptar);
            Controls.Add(tabla);
            Controls.Add(botones);

            Padding = new Padding(8);
            ClientSize = new Size(420, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btAceptar;

            // All four inputs share one handler, so any edit triggers the same controller refresh.
            _cboxServidores.SelectedIndexChanged += Control_AlgoCambio;
            _txUsuario.TextChanged += Control_AlgoCambio;
            _txPassword.TextChanged += Control_AlgoCambio;
            _txPasswordRepeat.TextChanged += Control_AlgoCambio;
            // Accept has no DialogResult, so a click only calls AceptarCambios on the controller.
            _btAceptar.Click += (s, e) => Controller.AceptarCambios();
            _btCancelar.Click += (s, e) => Close(false);
            _lnkConfiguracion.LinkClicked += (s, e) => Controller.AbrirConfiguracionDispositivo();
            PropertyChanged += (s, e) =>
            {
                // Errors null or empty enables Accept, while a single entry, for example under
                // User, disables it.
                if (e.PropertyName == nameof(Errors))
                    _btAceptar.Enabled = Errors == null || Errors.Count == 0;
            };
        }

        /// <summary>
        /// Null when no controller is attached or the attached one is of another type.
        /// </summary>
        public IAsignarServidorSipController Controller => InnerController as IAsignarServidorSipController;

        public object[] Servers
        {
            get { return _servers; }
            set
            {
                // A null assignment becomes an empty array, so the getter never returns null.
                _servers = value ?? new object[0];
                _cboxServidores.Items.Clear();
                _cboxServidores.Items.AddRange(_servers);
            }
        }

        public object SelectedServer
        {
            get { return _cboxServidores.SelectedItem; }
            set { _cboxServidores.SelectedItem = value; }
        }

        public string User
        {
            get { return _txUsuario.Text; }
            set { _txUsuario.Text = value; }
        }

        public string Password
        {
            get { return _txPassword.Text; }
            set { _txPassword.Text = value; }
        }

        public string PasswordRepeat
        {
            get { return _txPasswordRepeat.Text; }
            set { _txPasswordRepeat.Text = value; }
        }

        public string SelectionUserHintText
        {
            // Write-only, like ExtensionInputEnabled: the controller pushes these values and never
            // reads them back.
            set { _lbHint.Text = value; }
        }

        public bool ExtensionInputEnabled
        {
            // One flag enables or disables the extension box and both password boxes together.
            set { _txUsuario.Enabled = _txPassword.Enabled = _txPasswordRepeat.Enabled = value; }
        }

        private void Control_AlgoCambio(object sender, EventArgs e)
        {
            // With no server selected nothing is refreshed. For example, setting Servers clears
            // the combo, which raises SelectedIndexChanged with a null selection and so does no
            // refresh.
            if (SelectedServer != null)
                Controller?.RefrescarCambios();
        }

        protected override void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
        {
            base.OnErrorMapping(fieldControlMap);
            fieldControlMap.Add("User", _txUsuario);
            // The key Password is mapped to the repeat box, so mismatch errors show where the
            // second entry is typed.
            fieldControlMap.Add("Password", _txPasswordRepeat);
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            // Texts come through DialogBase's GetString, and several keys are shared with other
            // forms.
            Text = GetString("assignsipserver.title");
            _lbServidor.Text = GetString("common.servidorsip");
            _lbUsuario.Text = GetString("common.extension");
            _lbPassword.Text = GetString("common.password");
            _lbPasswordRepeat.Text = GetString("opcionesfrm._lbpasswordrepetido.text");
            _lnkConfiguracion.Text = GetString("assignsipserver.abrirconfiguracion.text");
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
        }
    }
}
