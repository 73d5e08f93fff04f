namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    partial class WebserverPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._chkSsl = new System.Windows.Forms.CheckBox();
            this._chkAuth = new System.Windows.Forms.CheckBox();
            this._btCambiarUsuarios = new System.Windows.Forms.Button();
            this._btReiniciarServicio = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._lbWebserverNotReadyInfo = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _chkSsl
            // 
            this._chkSsl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._chkSsl.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._chkSsl, 2);
            this._chkSsl.Location = new System.Drawing.Point(10, 39);
            this._chkSsl.Margin = new System.Windows.Forms.Padding(10, 8, 3, 3);
            this._chkSsl.Name = "_chkSsl";
            this._chkSsl.Size = new System.Drawing.Size(184, 17);
            this._chkSsl.TabIndex = 0;
            this._chkSsl.Text = "_COMUNICACIONES CON SSL_";
            this._chkSsl.UseVisualStyleBackColor = true;
            this._chkSsl.CheckedChanged += new System.EventHandler(this.Checkbox_CheckedChanged);
            // 
            // _chkAuth
            // 
            this._chkAuth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._chkAuth.AutoSize = true;
            this._chkAuth.Location = new System.Drawing.Point(10, 62);
            this._chkAuth.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._chkAuth.Name = "_chkAuth";
            this._chkAuth.Size = new System.Drawing.Size(134, 23);
            this._chkAuth.TabIndex = 1;
            this._chkAuth.Text = "_AUTENTIFICACION_";
            this._chkAuth.UseVisualStyleBackColor = true;
            this._chkAuth.CheckedChanged += new System.EventHandler(this.Checkbox_CheckedChanged);
            // 
            // _btCambiarUsuarios
            // 
            this._btCambiarUsuarios.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btCambiarUsuarios.Location = new System.Drawing.Point(302, 62);
            this._btCambiarUsuarios.Name = "_btCambiarUsuarios";
            this._btCambiarUsuarios.Size = new System.Drawing.Size(151, 23);
            this._btCambiarUsuarios.TabIndex = 2;
            this._btCambiarUsuarios.Text = "_CAMBIAR USUARIOS_";
            this._btCambiarUsuarios.UseVisualStyleBackColor = true;
            this._btCambiarUsuarios.Click += new System.EventHandler(this._btCambiarUsuarios_Click);
            // 
            // _btReiniciarServicio
            // 
            this._btReiniciarServicio.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel1.SetColumnSpan(this._btReiniciarServicio, 2);
            this._btReiniciarServicio.Location = new System.Drawing.Point(135, 97);
            this._btReiniciarServicio.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
            this._btReiniciarServicio.Name = "_btReiniciarServicio";
            this._btReiniciarServicio.Size = new System.Drawing.Size(186, 23);
            this._btReiniciarServicio.TabIndex = 3;
            this._btReiniciarServicio.Text = "_REINICIAR SERVICIO_";
            this._btReiniciarServicio.UseVisualStyleBackColor = true;
            this._btReiniciarServicio.Click += new System.EventHandler(this._btReiniciarServicio_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._chkSsl, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._btReiniciarServicio, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._chkAuth, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._btCambiarUsuarios, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._lbWebserverNotReadyInfo, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(456, 476);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _lbWebserverNotReadyInfo
            // 
            this._lbWebserverNotReadyInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbWebserverNotReadyInfo.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._lbWebserverNotReadyInfo, 2);
            this._lbWebserverNotReadyInfo.Location = new System.Drawing.Point(3, 9);
            this._lbWebserverNotReadyInfo.Margin = new System.Windows.Forms.Padding(3, 9, 3, 9);
            this._lbWebserverNotReadyInfo.Name = "_lbWebserverNotReadyInfo";
            this._lbWebserverNotReadyInfo.Size = new System.Drawing.Size(450, 13);
            this._lbWebserverNotReadyInfo.TabIndex = 4;
            this._lbWebserverNotReadyInfo.Text = "Cargando parametros del webserver...";
            // 
            // WebserverPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WebserverPage";
            this.Size = new System.Drawing.Size(456, 476);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox _chkSsl;
        private System.Windows.Forms.CheckBox _chkAuth;
        private System.Windows.Forms.Button _btCambiarUsuarios;
        private System.Windows.Forms.Button _btReiniciarServicio;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _lbWebserverNotReadyInfo;
    }
}
