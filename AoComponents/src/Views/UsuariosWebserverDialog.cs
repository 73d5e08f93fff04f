/*
 * A WinForms dialog that lists web users and offers buttons to add a user, delete the selected one
 * or change its password; each action is handed to the controller taken from InnerController. The
 * controller pushes state back through Usuarios, AplicandoCambios and NombreWebserver. The list
 * box is bound to a private copy of the users. While AplicandoCambios is true, both layout panels
 * are disabled and the wait cursor is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.Model;
using TelveRel.Winforms;

namespace AoComponents.Views
{    
    public class UsuariosWebserverDialog : DialogBase, IUsuariosWebserverView
    {
        private IContainer components;
        private TableLayoutPanel _tableLayout;
        private ListBox _listaUsuarios;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _btNuevo;
        private Button _btBorrar;
        private Button _btCambiarPassword;
        private Button _btCancelar;
        private FlowLayoutPanel _flowLayout;

        public IUsuariosWebserverController Controller
        {
            // The "as" cast yields null when InnerController does not implement this interface.
            get { return InnerController as IUsuariosWebserverController; }
        }

        private List<UsuarioWeb> _usuarios = new List<UsuarioWeb>();

        public UsuariosWebserverDialog()
        {
            InitializeComponent();
            // Runs both state handlers once so the initial UI matches the defaults: with nothing
            // selected, Borrar and Cambiar are disabled, and with AplicandoCambios false the
            // panels are enabled.
            OnUsuarioSeleccionadoChanged();            
            OnAplicandoCambiosChanged();
            _btCambiarPassword.Visible = false;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _btCambiarPassword.Text = "Cambiar contraseña";
            _btBorrar.Text = ResourceManager.GetString("common.borrar");
            _btNuevo.Text = ResourceManager.GetString("common.nuevo");
            _btCancelar.Text = ResourceManager.GetString("common.salir");
        }

        #region IUsuariosWebserverView Members

        public IEnumerable<UsuarioWeb> Usuarios
        {
            // Returns an array copy, so callers cannot change the list the ListBox is bound to.
            get { return _usuarios.ToArray(); }
            set 
            {
                // Copies the incoming sequence; a null value makes the List constructor throw
                // ArgumentNullException.
                _usuarios = new List<UsuarioWeb>(value);
                _listaUsuarios.DataSource = _usuarios;
                OnUsuariosChanged();
            }
        }

        private bool _aplicandoCambios;
        public bool AplicandoCambios
        {
            get { return _aplicandoCambios; }
            set
            {
                // The equality guard skips the UI refresh when the value does not change.
                if (value == _aplicandoCambios)
                    return;
                _aplicandoCambios = value;
                OnAplicandoCambiosChanged();
            }
        }

        private string _nombreWebserver;
        public string NombreWebserver
        {
            get { return _nombreWebserver; }
            set
            {
                if (_nombreWebserver == value)
                    return;
                _nombreWebserver = value;
                OnNombreWebserverChanged();
            }
        }

        private void OnNombreWebserverChanged()
        {
            // The window title is a localized format filled with the webserver name.
            Text = GetString("usuarioswebserverdialog.text_x", NombreWebserver);
        }

        private void OnAplicandoCambiosChanged()
        {
            _flowLayout.Enabled = !AplicandoCambios;
            _tableLayout.Enabled = !AplicandoCambios;
            UseWaitCursor = AplicandoCambios;
        }

        #endregion

        private void _btNuevo_Click(object sender, EventArgs e)
        {
            using (var dialog = UsuarioPasswordDialog.NuevoUsuario())
            {
                // Before the new-user dialog completes, it raises this event so a duplicate name
                // can be caught.
                dialog.UsuarioValidating += Dialog_UsuarioValidating;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                Controller.NuevoUsuario(dialog.Usuario, dialog.PasswordActual);
            }
        }

        private void OnUsuariosChanged()
        {
            // Resetting DataSource to null and then back to the same list forces the ListBox to
            // rebind and show the current contents.
            _listaUsuarios.DataSource = null;
            _listaUsuarios.DataSource = _usuarios;
            _listaUsuarios.DisplayMember = "Nombre";
        }

        private void Dialog_UsuarioValidating(object sender, CancelEventArgs e)
        {
            var dialogo = (UsuarioPasswordDialog)sender;
            // Sets Cancel when the typed name equals an existing Nombre. The comparison is ordinal
            // and case-sensitive, so "Ana" and "ana" do not match.
            e.Cancel = _usuarios.Any(u => u.Nombre == dialogo.Usuario);
        }

        private void _btCambiarPassword_Click(object sender, EventArgs e)
        {
            using (var dialog = UsuarioPasswordDialog.EditarPassword())
            {
                // No ValueMember is set, so SelectedValue is the UsuarioWeb item itself; it is
                // read before the password dialog opens.
                var usuario = (UsuarioWeb)_listaUsuarios.SelectedValue;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                Controller.CambiarPassword(usuario.Nombre, dialog.PasswordActual);
            }
        }

        private void _listaUsuarios_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnUsuarioSeleccionadoChanged();
        }

        private void OnUsuarioSeleccionadoChanged()
        {
            // SelectedIndex is -1 when the list is empty or nothing is selected.
            var hasSelection = _listaUsuarios.SelectedIndex >= 0;
            _btBorrar.Enabled = hasSelection;
            _btCambiarPassword.Enabled = hasSelection;
        }

        private void _btBorrar_Click(object sender, EventArgs e)
        {
            // Reached only when the button is enabled, which requires a selection.
            var usuario = (UsuarioWeb)_listaUsuarios.SelectedValue;
            Controller.BorrarUsuario(usuario.Nombre);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout code. The placeholder button texts are replaced by
        /// LoadCultureResources.
        /// </summary>
        private void InitializeComponent()
        {
            _tableLayout = new TableLayoutPanel();
            _listaUsuarios = new ListBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _btNuevo = new Button();
            _btBorrar = new Button();
            _btCambiarPassword = new Button();
            _btCancelar = new Button();
            _flowLayout = new FlowLayoutPanel();
            _tableLayout.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            _flowLayout.SuspendLayout();
            SuspendLayout();

            _tableLayout.ColumnCount = 2;
            _tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tableLayout.Controls.Add(_listaUsuarios, 0, 0);
            _tableLayout.Controls.Add(flowLayoutPanel1, 1, 0);
            _tableLayout.Dock = DockStyle.Fill;
            _tableLayout.Location = new Point(0, 0);
            _tableLayout.Name = "_tableLayout";
            _tableLayout.RowCount = 1;
            _tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _tableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 252F));
            _tableLayout.Size = new Size(385, 252);
            _tableLayout.TabIndex = 8;

            _listaUsuarios.DisplayMember = "Nombre";
            _listaUsuarios.Dock = DockStyle.Fill;
            _listaUsuarios.FormattingEnabled = true;
            _listaUsuarios.Location = new Point(3, 3);
            _listaUsuarios.Name = "_listaUsuarios";
            _listaUsuarios.Size = new Size(186, 246);
            _listaUsuarios.TabIndex = 2;
            _listaUsuarios.SelectedIndexChanged += _listaUsuarios_SelectedIndexChanged;

            flowLayoutPanel1.Controls.Add(_btNuevo);
            flowLayoutPanel1.Controls.Add(_btBorrar);
            flowLayoutPanel1.Controls.Add(_btCambiarPassword);
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Location = new Point(195, 3);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(187, 246);
            flowLayoutPanel1.TabIndex = 6;

            _btNuevo.Location = new Point(3, 3);
            _btNuevo.Name = "_btNuevo";
            _btNuevo.Size = new Size(75, 23);
            _btNuevo.TabIndex = 3;
            _btNuevo.Text = "_NUEVO_";
            _btNuevo.UseVisualStyleBackColor = true;
            _btNuevo.Click += _btNuevo_Click;

            _btBorrar.Location = new Point(3, 32);
            _btBorrar.Name = "_btBorrar";
            _btBorrar.Size = new Size(75, 23);
            _btBorrar.TabIndex = 4;
            _btBorrar.Text = "_BORRAR_";
            _btBorrar.UseVisualStyleBackColor = true;
            _btBorrar.Click += _btBorrar_Click;

            _btCambiarPassword.Location = new Point(3, 61);
            _btCambiarPassword.Name = "_btCambiarPassword";
            _btCambiarPassword.Size = new Size(144, 23);
            _btCambiarPassword.TabIndex = 5;
            _btCambiarPassword.Text = "_CAMBIAR PASSW_";
            _btCambiarPassword.UseVisualStyleBackColor = true;
            _btCambiarPassword.Click += _btCambiarPassword_Click;

            _btCancelar.AutoSize = true;
            _btCancelar.DialogResult = DialogResult.Cancel;
            _btCancelar.Location = new Point(98, 3);
            _btCancelar.Name = "_btCancelar";
            _btCancelar.Size = new Size(86, 23);
            _btCancelar.TabIndex = 10;
            _btCancelar.Text = "_CANCELAR_";
            _btCancelar.UseVisualStyleBackColor = true;

            _flowLayout.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            _flowLayout.Controls.Add(_btCancelar);
            _flowLayout.FlowDirection = FlowDirection.RightToLeft;
            _flowLayout.Location = new Point(198, 221);
            _flowLayout.Name = "_flowLayout";
            _flowLayout.Size = new Size(187, 31);
            _flowLayout.TabIndex = 11;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _btCancelar;
            ClientSize = new Size(385, 252);
            Controls.Add(_flowLayout);
            Controls.Add(_tableLayout);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UsuariosWebserverDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "WebserverDialog";
            _tableLayout.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            _flowLayout.ResumeLayout(false);
            _flowLayout.PerformLayout();
            ResumeLayout(false);
        }
    }
}
