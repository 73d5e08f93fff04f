/*
 * A modal form for a password, typed twice, and in new-user mode a user name too. Every keystroke
 * runs Validar, which shows error icons beside the fields and enables OK only for valid input. The
 * user name is checked first by UsuarioErrorTextProvider, then by UsuarioValidating. Callers read
 * Usuario and PasswordActual after OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.Views
{
    /// <summary>
    /// Asks for a new user with its password, or for a new password of an existing user. The
    /// password is typed twice; OK is enabled only when both match and the user name is valid.
    /// </summary>
    public class UsuarioPasswordDialog : Form
    {
        /// <summary>
        /// True for new-user mode, where the user row is shown and checked; false for password-only
        /// mode.
        /// </summary>
        private readonly bool _pideUsuario;
        private readonly TableLayoutPanel _tabla = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        private readonly Label _lbUsuario = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Label _lbPassword = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Label _lbRepetir = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _txUsuario = new TextBox { Width = 180 };
        private readonly TextBox _txPassword = new TextBox { Width = 180, UseSystemPasswordChar = true };
        private readonly TextBox _txRepetir = new TextBox { Width = 180, UseSystemPasswordChar = true };
        private readonly Button _btAceptar = new Button { DialogResult = DialogResult.OK };
        private readonly Button _btCancelar = new Button { DialogResult = DialogResult.Cancel };
        private readonly ErrorProvider _errorProvider = new ErrorProvider();

        /// <summary>
        /// Raised as the user name changes; a handler that cancels it rejects the name as one that
        /// already exists.
        /// </summary>
        public event CancelEventHandler UsuarioValidating;

        /// <summary>
        /// Gives the error text of a user name, or null when it is valid.
        /// </summary>
        public Func<string, string> UsuarioErrorTextProvider { get; set; }

        /// <summary>
        /// Private: instances come from NuevoUsuario or EditarPassword, which fix the mode.
        /// </summary>
        private UsuarioPasswordDialog(bool pideUsuario)
        {
            _pideUsuario = pideUsuario;
            _tabla.Controls.Add(_lbUsuario, 0, 0);
            _tabla.Controls.Add(_txUsuario, 1, 0);
            _tabla.Controls.Add(_lbPassword, 0, 1);
            _tabla.Controls.Add(_txPassword, 1, 1);
            _tabla.Controls.Add(_lbRepetir, 0, 2);
            _tabla.Controls.Add(_txRepetir, 1, 2);
            // In password-only mode the user row is hidden and the form is 30 pixels shorter (100
            // against 130).
            _lbUsuario.Visible = _txUsuario.Visible = pideUsuario;
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            botones.Controls.Add(_btCancelar);
            botones.Controls.Add(_btAceptar);
            Controls.Add(_tabla);
            Controls.Add(botones);
            Padding = new Padding(8);
            ClientSize = new System.Drawing.Size(340, pideUsuario ? 130 : 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btAceptar;
            CancelButton = _btCancelar;
            _errorProvider.ContainerControl = this;

            // Setting Usuario from code also fires TextChanged and so revalidates. The first call
            // leaves OK disabled, since the password box is empty; with an empty user text the
            // provider and event are not reached, so both may be set after construction.
            _txUsuario.TextChanged += (s, e) => Validar();
            _txPassword.TextChanged += (s, e) => Validar();
            _txRepetir.TextChanged += (s, e) => Validar();
            Validar();
        }

        public static UsuarioPasswordDialog NuevoUsuario() => new UsuarioPasswordDialog(true);

        public static UsuarioPasswordDialog EditarPassword() => new UsuarioPasswordDialog(false);

        public string Usuario
        {
            get { return _txUsuario.Text; }
            set { _txUsuario.Text = value; }
        }

        /// <summary>
        /// Only the first box is returned; OK is enabled only when it equals the repeated one.
        /// </summary>
        public string PasswordActual => _txPassword.Text;

        private IStringResources Resources => IocContainer.Current.Resolve<IStringResources>();

        private void Validar()
        {
            string errorUsuario = null;
            // An empty name gets no error icon, but it still keeps OK disabled below.
            if (_pideUsuario && _txUsuario.Text.Length > 0)
            {
                errorUsuario = UsuarioErrorTextProvider?.Invoke(_txUsuario.Text);
                var args = new CancelEventArgs();
                // The event is raised only when the provider found no error or is unset. A handler
                // that sets Cancel turns a valid name into the "already exists" error.
                if (errorUsuario == null)
                    UsuarioValidating?.Invoke(this, args);
                if (args.Cancel)
                    errorUsuario = Resources.GetString("usuariopassworddialog.error.usuarioexiste.text");
            }
            // A mismatch is shown only once the repeat box has text: "abc" against "" gives no
            // icon, though OK stays off; "abc" against "ab" shows the icon.
            var passwordsDistintos = _txRepetir.Text.Length > 0 && _txRepetir.Text != _txPassword.Text;
            _errorProvider.SetError(_txUsuario, errorUsuario);
            _errorProvider.SetError(_txRepetir, passwordsDistintos ? Resources.GetString("opcionesfrm.error.passwordnocoincide.text") : null);

            // E.g. in new-user mode, name "ana" with no error and both passwords "x1" enables OK;
            // in password-only mode the name part is skipped.
            _btAceptar.Enabled = (!_pideUsuario || (_txUsuario.Text.Length > 0 && errorUsuario == null))
                && _txPassword.Text.Length > 0 && _txPassword.Text == _txRepetir.Text;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = Resources.GetString(_pideUsuario ? "usuariopassworddialog.nuevousuario.text" : "usuariopassworddialog.editarpassword.text");
            _lbUsuario.Text = Resources.GetString("common.usuario");
            _lbPassword.Text = Resources.GetString("common.password");
            _lbRepetir.Text = Resources.GetString("opcionesfrm._lbpasswordrepetido.text");
            _btAceptar.Text = Resources.GetString("common.aceptar");
            _btCancelar.Text = Resources.GetString("common.cancelar");
        }

        /// <summary>
        /// The error provider is owned here and released with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _errorProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
