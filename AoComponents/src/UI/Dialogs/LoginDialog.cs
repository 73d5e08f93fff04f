/*
 * Modal login form that collects a user name, a masked password and a remember-user flag, and
 * exposes each as a read/write property tied directly to its control. Captions come from the
 * resource manager by key. When the form is shown, focus goes to the first field that still needs
 * typing. ShowDialogAsync lets callers on any thread show the form and await which button closed
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using AoComponents.Views;

namespace AoComponents.UI.Dialogs
{
	public class LoginDialog : DialogBase
	{
		private IContainer components;
		private Button _btAceptar;
		private Label _lbUserCaption;
		private TextBox _txPassword;
		private Button _btCancelar;
		private Label _lbPasswordCaption;
		private TextBox _txUser;
		private TableLayoutPanel tableLayoutPanel1;
		private CheckBox _chkGuardarUsuario;

		public LoginDialog()
		{
			InitializeComponent();
		}

		protected override void LoadCultureResources()
		{
			base.LoadCultureResources();
			// Replaces designer placeholder captions such as _USER_ and _PASSWORD_ with localized
			// text.
			_lbPasswordCaption.Text = ResourceManager.GetString("common.password");
			_lbUserCaption.Text = ResourceManager.GetString("common.usuario");
			_btAceptar.Text = ResourceManager.GetString("common.aceptar");
			_btCancelar.Text = ResourceManager.GetString("common.cancelar");
			_chkGuardarUsuario.Text = ResourceManager.GetString("logindialog_guardarusuario.text");
		}

		public string UserName
		{
			get
			{
				return _txUser.Text;
			}
			set
			{
				_txUser.Text = value;
			}
		}

		public string Password
		{
			get
			{
				return _txPassword.Text;
			}
			set
			{
				_txPassword.Text = value;
			}
		}

		public bool GuardarUsuario
		{
			get
			{
				return _chkGuardarUsuario.Checked;
			}
			set
			{
				_chkGuardarUsuario.Checked = value;
			}
		}

		private void _btAceptar_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _btCancelar_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}


		private void LoginDialog_Shown(object sender, EventArgs e)
		{ // ya se ha cargado el dialog en memoria, se puede manipular los elementos de la ui
			// If the caller filled in UserName before showing the form, focus skips to the
			// password box so only the password needs typing.
			if (string.IsNullOrEmpty(UserName))
			{
				_txUser.Focus();
			}
			else
			{
				_txPassword.Focus();
			}
		}

		public Task<DialogResult> ShowDialogAsync()
		{
			// The first open form is the thread anchor. Off its thread, the dialog is shown
			// through BeginInvoke, owned by that form, and the task completes when the dialog
			// closes. On its thread, the dialog is shown at once and a finished task is returned.
			var mainWindow = Application.OpenForms[0];
			if (mainWindow.InvokeRequired)
			{
				var completion = new TaskCompletionSource<DialogResult>();
				mainWindow.BeginInvoke(new Action(() =>
				{
					completion.SetResult(ShowDialog(mainWindow));
				}));
				return completion.Task;
			}
			return Task.FromResult(ShowDialog());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			_btAceptar = new Button();
			_lbUserCaption = new Label();
			_txPassword = new TextBox();
			_btCancelar = new Button();
			_lbPasswordCaption = new Label();
			_txUser = new TextBox();
			tableLayoutPanel1 = new TableLayoutPanel();
			_chkGuardarUsuario = new CheckBox();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// _btAceptar
			// 
			_btAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btAceptar.Location = new Point(120, 138);
			_btAceptar.Name = "_btAceptar";
			_btAceptar.Size = new Size(75, 23);
			_btAceptar.TabIndex = 2;
			_btAceptar.Text = "OK";
			_btAceptar.UseVisualStyleBackColor = true;
			_btAceptar.Click += _btAceptar_Click;
			// 
			// _lbUserCaption
			// 
			_lbUserCaption.AutoSize = true;
			_lbUserCaption.Location = new Point(3, 0);
			_lbUserCaption.Name = "_lbUserCaption";
			_lbUserCaption.Size = new Size(49, 13);
			_lbUserCaption.TabIndex = 1;
			_lbUserCaption.Text = "_USER_";
			// 
			// _txPassword
			// 
			_txPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_txPassword.Location = new Point(3, 63);
			_txPassword.Name = "_txPassword";
			_txPassword.PasswordChar = '*';
			_txPassword.Size = new Size(258, 20);
			_txPassword.TabIndex = 1;
			// 
			// _btCancelar
			// 
			_btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btCancelar.DialogResult = DialogResult.Cancel;
			_btCancelar.Location = new Point(201, 138);
			_btCancelar.Name = "_btCancelar";
			_btCancelar.Size = new Size(75, 23);
			_btCancelar.TabIndex = 3;
			_btCancelar.Text = "_CANCEL_";
			_btCancelar.UseVisualStyleBackColor = true;
			_btCancelar.Click += _btCancelar_Click;
			// 
			// _lbPasswordCaption
			// 
			_lbPasswordCaption.AutoSize = true;
			_lbPasswordCaption.Location = new Point(3, 39);
			_lbPasswordCaption.Name = "_lbPasswordCaption";
			_lbPasswordCaption.Padding = new Padding(0, 8, 0, 0);
			_lbPasswordCaption.Size = new Size(82, 21);
			_lbPasswordCaption.TabIndex = 4;
			_lbPasswordCaption.Text = "_PASSWORD_";
			// 
			// _txUser
			// 
			_txUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_txUser.Location = new Point(3, 16);
			_txUser.Name = "_txUser";
			_txUser.Size = new Size(258, 20);
			_txUser.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(_lbUserCaption, 0, 0);
			tableLayoutPanel1.Controls.Add(_lbPasswordCaption, 0, 2);
			tableLayoutPanel1.Controls.Add(_txPassword, 0, 3);
			tableLayoutPanel1.Controls.Add(_txUser, 0, 1);
			tableLayoutPanel1.Controls.Add(_chkGuardarUsuario, 0, 4);
			tableLayoutPanel1.Location = new Point(12, 12);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 6;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel1.Size = new Size(264, 120);
			tableLayoutPanel1.TabIndex = 5;
			// 
			// _chkGuardarUsuario
			// 
			_chkGuardarUsuario.AutoSize = true;
			_chkGuardarUsuario.Location = new Point(3, 89);
			_chkGuardarUsuario.Name = "_chkGuardarUsuario";
			_chkGuardarUsuario.Padding = new Padding(0, 8, 0, 0);
			_chkGuardarUsuario.Size = new Size(147, 25);
			_chkGuardarUsuario.TabIndex = 5;
			_chkGuardarUsuario.Text = "_GUARDAR_USUARIO_";
			_chkGuardarUsuario.UseVisualStyleBackColor = true;
			// 
			// LoginDialog
			// 
			AcceptButton = _btAceptar;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = _btCancelar;
			ClientSize = new Size(288, 169);
			Controls.Add(tableLayoutPanel1);
			Controls.Add(_btCancelar);
			Controls.Add(_btAceptar);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LoginDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "LoginDialog";
			Shown += LoginDialog_Shown;
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
