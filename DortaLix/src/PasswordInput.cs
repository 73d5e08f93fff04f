/*
 * Modal, always-on-top dialog that asks for a password. The caller passes a title and prompt to
 * ShowDialog(titulo, texto), which also clears the box, and reads Password after an OK result. Any
 * close other than the accept button leaves the result as Cancel. The button captions are loaded
 * from the application resources when the dialog is built.
 */
#region Namespaces
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using AoComponents;
using AoComponents.UI.Legacy;

#endregion

namespace DortaLix
{
	public class PasswordInput : Form, ICulturizable
	{
		#region Definitions
		private TextBox _txPassword;
		private Button _btAceptar;
		private Button _btCancelar;
		private Label _lbSubtitulo;
		private Container components;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor predeterminado.
		/// </summary>
		public PasswordInput()
		{
			try
			{
				InitializeComponent();

				this.StartPosition = FormStartPosition.CenterScreen;

				// Cancel is the default result, so closing the window by any other means counts as
				// a cancellation.
				this.DialogResult = DialogResult.Cancel;

				_btAceptar.Click += new System.EventHandler( _btAceptar_Click );
				_btCancelar.Click += new System.EventHandler( _btCancelar_Click );

				// This replaces the placeholder button captions set by InitializeComponent with
				// the localized texts.
				CargarIdiomaActual();
			}
			catch
			{
				// Destruir el objeto para evitar recursos no usados.
				base.Dispose( true );

				// Continuar con la pila de excepciones.
				throw;
			}
		}
		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			_txPassword = new System.Windows.Forms.TextBox();
			_btAceptar = new System.Windows.Forms.Button();
			_btCancelar = new System.Windows.Forms.Button();
			_lbSubtitulo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _txPassword
			// 
			this._txPassword.Location = new System.Drawing.Point(27, 51);
			this._txPassword.Name = "_txPassword";
			this._txPassword.PasswordChar = '#';
			this._txPassword.Size = new System.Drawing.Size(260, 20);
			this._txPassword.TabIndex = 0;
			// 
			// _btAceptar
			// 
			this._btAceptar.Location = new System.Drawing.Point(47, 88);
			this._btAceptar.Name = "_btAceptar";
			this._btAceptar.Size = new System.Drawing.Size(75, 23);
			this._btAceptar.TabIndex = 1;
			this._btAceptar.Text = "_ACEPTAR_";
			this._btAceptar.UseVisualStyleBackColor = true;
			// 
			// _btCancelar
			// 
			this._btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btCancelar.Location = new System.Drawing.Point(191, 88);
			this._btCancelar.Name = "_btCancelar";
			this._btCancelar.Size = new System.Drawing.Size(75, 23);
			this._btCancelar.TabIndex = 2;
			this._btCancelar.Text = "_CANCELAR_";
			this._btCancelar.UseVisualStyleBackColor = true;
			// 
			// _lbSubtitulo
			// 
			this._lbSubtitulo.Location = new System.Drawing.Point(12, 19);
			this._lbSubtitulo.Name = "_lbSubtitulo";
			this._lbSubtitulo.Size = new System.Drawing.Size(299, 13);
			this._lbSubtitulo.TabIndex = 3;
			this._lbSubtitulo.Text = "_SUBTITULO_";
			// 
			// PasswordInput
			// 
			this.AcceptButton = this._btAceptar;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btCancelar;
			this.ClientSize = new System.Drawing.Size(323, 120);
			this.Controls.Add(this._lbSubtitulo);
			this.Controls.Add(this._btCancelar);
			this.Controls.Add(this._btAceptar);
			this.Controls.Add(this._txPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordInput";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "PasswordInput";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Clean up
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// base.Dispose runs in the finally block, so the form is released even if
				// disposing the components throws.
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose( disposing );
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// La contraseña introducida.
		/// </summary>
		public string Password
		{
			get { return _txPassword.Text; }
		}

		#endregion

		#region Functions
		/// <summary>
		/// Permite mostrar el diálogo con su nombre y el texto modificados
		/// </summary>
		/// <param name="titulo">El título del diálogo.</param>
		/// <param name="texto">El texto a mostrar.</param>
		/// <returns>El resultado del diálogo.</returns>
		public DialogResult ShowDialog( string titulo, string texto )
		{
			_lbSubtitulo.Text = texto;
			this.Text = titulo;
			// The box is cleared on every call, so reusing the same dialog never shows an earlier
			// entry.
			_txPassword.Clear();

			return this.ShowDialog();
		}
		#endregion

		#region Events
		private void _btAceptar_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void _btCancelar_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#endregion

		#region ICulturizable Members
		/// <summary>
		/// Only the two button captions are localized here. The title and subtitle come from
		/// whatever the caller passes to ShowDialog.
		/// </summary>
		public virtual void CargarIdiomaActual()
		{
			AppResourceManager manager = new AppResourceManager();

			_btAceptar.Text = manager.GetString( "common.aceptar" );
			_btCancelar.Text = manager.GetString( "common.cancelar" );
		}

		#endregion

		#region Win Form Events
		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );

			// Activate gives the dialog focus as soon as it appears, so typing goes straight into
			// the password box.
			this.Activate();
		}

		#endregion
	}
}
