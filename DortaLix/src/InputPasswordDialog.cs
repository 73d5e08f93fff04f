/*
 * Modal prompt that shows a message above a masked text box, gives the typed text through Password
 * and reports the choice through DialogResult. The constructor builds the controls, loads
 * localized button captions, sets DialogResult to Cancel, then replaces the message and title only
 * with non-empty strings. If any construction step throws, the form disposes itself before the
 * exception leaves the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TelveRel;

namespace DortaLix
{
	public class InputPasswordDialog : System.Windows.Forms.Form, AoComponents.UI.Legacy.ICulturizable
	{
      private System.Windows.Forms.Label m_lbInfo;
      private System.Windows.Forms.Button m_btAceptar;
      private System.Windows.Forms.Button m_btCancelar;
      private System.Windows.Forms.TextBox m_txPassword;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


      public InputPasswordDialog( string texto, string titulo )
      {
         bool ok = false;
         try
         {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            CargarIdiomaActual();

            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            if ( texto != "" )
            {
               m_lbInfo.Text = texto;
            }
            // CargarIdiomaActual has already cleared Text, so with an empty titulo the window
            // title stays empty instead of showing the designer's "Contraseña".
            if ( titulo != "" )
            {
               Text = titulo;
            }

            // no se han producido errores, evitamos se llame a Dispose()
            ok = true;
         }
         finally
         {
            // ok is still false only if a step above threw; this calls the base Dispose(bool)
            // directly, so the override below and LiberarComponentes are bypassed.
            if ( !ok )
            {
               base.Dispose( true );
            }
         }
      }

      #region SafeSismTypes
      /// <summary>
      /// Liberar los recursos usados
      /// </summary>
      /// <param name="disposing"></param>
      protected override void Dispose(bool disposing)
      {
         try
         {
            if ( disposing )
            {
               LiberarComponentes();
            }
         }
         finally
         {
            // In finally so base disposal runs even if releasing the components throws.
            base.Dispose( disposing );
         }
      }
      private void LiberarComponentes()
      {
         // components is only non-null if something assigns it; InitializeComponent here never
         // does.
         if ( components != null )
         {
            components.Dispose();
         }
      }
      #endregion

      /// <summary>
      /// Cadena del password introducido
      /// </summary>
      public string Password
      {
         get
         {
            // Returns the text exactly as typed; PasswordChar only masks what is displayed.
            return m_txPassword.Text;
         }
      }

      #region Windows Form Designer generated code
      /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputPasswordDialog));
			this.m_lbInfo = new System.Windows.Forms.Label();
			this.m_btAceptar = new System.Windows.Forms.Button();
			this.m_btCancelar = new System.Windows.Forms.Button();
			this.m_txPassword = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_lbInfo
			// 
			this.m_lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lbInfo.Location = new System.Drawing.Point(47, 9);
			this.m_lbInfo.Name = "m_lbInfo";
			this.m_lbInfo.Size = new System.Drawing.Size(229, 19);
			this.m_lbInfo.TabIndex = 0;
			this.m_lbInfo.Text = "Se va proceder a borrar:";
			this.m_lbInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_btAceptar
			// 
			this.m_btAceptar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_btAceptar.Location = new System.Drawing.Point(50, 78);
			this.m_btAceptar.Name = "m_btAceptar";
			this.m_btAceptar.Size = new System.Drawing.Size(75, 23);
			this.m_btAceptar.TabIndex = 1;
			this.m_btAceptar.Text = "Aceptar";
			this.m_btAceptar.UseVisualStyleBackColor = true;
			this.m_btAceptar.Click += new System.EventHandler(this.m_btAceptar_Click);
			// 
			// m_btCancelar
			// 
			this.m_btCancelar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btCancelar.Location = new System.Drawing.Point(201, 78);
			this.m_btCancelar.Name = "m_btCancelar";
			this.m_btCancelar.Size = new System.Drawing.Size(75, 23);
			this.m_btCancelar.TabIndex = 2;
			this.m_btCancelar.Text = "Cancelar";
			this.m_btCancelar.UseVisualStyleBackColor = true;
			this.m_btCancelar.Click += new System.EventHandler(this.m_btCancelar_Click);
			// 
			// m_txPassword
			// 
			this.m_txPassword.Location = new System.Drawing.Point(50, 40);
			this.m_txPassword.Name = "m_txPassword";
			this.m_txPassword.PasswordChar = '*';
			this.m_txPassword.Size = new System.Drawing.Size(226, 20);
			this.m_txPassword.TabIndex = 0;
			// 
			// InputPasswordDialog
			// 
			this.AcceptButton = this.m_btAceptar;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btCancelar;
			this.ClientSize = new System.Drawing.Size(318, 109);
			this.ControlBox = false;
			this.Controls.Add(this.m_txPassword);
			this.Controls.Add(this.m_btCancelar);
			this.Controls.Add(this.m_btAceptar);
			this.Controls.Add(this.m_lbInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "InputPasswordLannetor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Contraseña";
			this.TopMost = true;
			this.Shown += new System.EventHandler(this.ConfirmaPasswordFrm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

      #region Private implementation methods
      private void m_btAceptar_Click(object sender, System.EventArgs e)
      {
         // Also reached by Enter, since this button is the AcceptButton.
         DialogResult = System.Windows.Forms.DialogResult.OK;
         Close();
      }

      private void m_btCancelar_Click(object sender, System.EventArgs e)
      {
         DialogResult = System.Windows.Forms.DialogResult.Cancel;
         Close();
      }

      /// <summary>
      /// Wired to Shown, not Load, so the focus goes to the text box once the window is visible.
      /// </summary>
      private void ConfirmaPasswordFrm_Load(object sender, System.EventArgs e)
      {
         // colocamos el foco en el textbox de usuario
         m_txPassword.Focus();
      }
      #endregion


      #region ICulturizable members
      /// <summary>
      /// Carga la internacionalización de la ventana
      /// </summary>
      public virtual void CargarIdiomaActual()
      {
         AppResourceManager resourceManager = new AppResourceManager();

         // Clears the designer title; the constructor sets it again only for a non-empty titulo.
         Text = "";
         m_btCancelar.Text = resourceManager.GetString("common.cancelar");
         m_btAceptar.Text = resourceManager.GetString("common.aceptar");
      }
      #endregion
   }
}
