/*
 * Small modal prompt showing a message line above a masked password box. OK and Cancel close it
 * with the matching DialogResult. Button and title texts are localized by key; callers set Mensaje
 * before showing and read Password afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AoComponents.Views;

namespace AoComponents.UI.Dialogs
{
	public class PasswordInputDialog : DialogBase
	{
		private IContainer components;
		private TextBox m_txPassword;
		private Button m_btCancelar;
		private Button m_btAceptar;
		private Label m_lbInfo;

		public PasswordInputDialog()
		{
			InitializeComponent();
		}

		protected override void LoadCultureResources()
		{
			base.LoadCultureResources();
			m_btAceptar.Text = ResourceManager.GetString("common.aceptar");
			m_btCancelar.Text = ResourceManager.GetString("common.cancelar");
			Text = ResourceManager.GetString("common.password");
		}

		public string Mensaje
		{
			get { return m_lbInfo.Text; }
			set { m_lbInfo.Text = value; }
		}

		public string Password
		{
			// There is no setter, so the box starts empty and only the user fills it.
			get { return m_txPassword.Text; }
		}

		private void m_btAceptar_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void m_btCancelar_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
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
			m_txPassword = new TextBox();
			m_btCancelar = new Button();
			m_btAceptar = new Button();
			m_lbInfo = new Label();
			SuspendLayout();
			// 
			// m_txPassword
			// 
			m_txPassword.Location = new Point(12, 31);
			m_txPassword.Name = "m_txPassword";
			m_txPassword.PasswordChar = '*';
			m_txPassword.Size = new Size(227, 20);
			m_txPassword.TabIndex = 3;
			// 
			// m_btCancelar
			// 
			m_btCancelar.Anchor = AnchorStyles.Bottom;
			m_btCancelar.DialogResult = DialogResult.Cancel;
			m_btCancelar.Location = new Point(164, 60);
			m_btCancelar.Name = "m_btCancelar";
			m_btCancelar.Size = new Size(75, 23);
			m_btCancelar.TabIndex = 6;
			m_btCancelar.Text = "Cancelar";
			m_btCancelar.UseVisualStyleBackColor = true;
			m_btCancelar.Click += m_btCancelar_Click;
			// 
			// m_btAceptar
			// 
			m_btAceptar.Anchor = AnchorStyles.Bottom;
			m_btAceptar.Location = new Point(83, 60);
			m_btAceptar.Name = "m_btAceptar";
			m_btAceptar.Size = new Size(75, 23);
			m_btAceptar.TabIndex = 5;
			m_btAceptar.Text = "Aceptar";
			m_btAceptar.UseVisualStyleBackColor = true;
			m_btAceptar.Click += m_btAceptar_Click;
			// 
			// m_lbInfo
			// 
			m_lbInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_lbInfo.Location = new Point(12, 9);
			m_lbInfo.Name = "m_lbInfo";
			m_lbInfo.Size = new Size(229, 19);
			m_lbInfo.TabIndex = 4;
			m_lbInfo.Text = "Se va proceder a borrar:";
			m_lbInfo.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PasswordInputDialog
			// 
			AcceptButton = m_btAceptar;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = m_btCancelar;
			ClientSize = new Size(251, 90);
			Controls.Add(m_txPassword);
			Controls.Add(m_btCancelar);
			Controls.Add(m_btAceptar);
			Controls.Add(m_lbInfo);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PasswordInputDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "PasswordInputDialog";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
