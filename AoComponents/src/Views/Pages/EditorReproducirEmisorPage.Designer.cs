namespace AoComponents.Views.Pages
{
    partial class EditorReproducirEmisorPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _lbCaptionReproducirEmisor;
        private System.Windows.Forms.Button _btCambiarEmisor;
        private System.Windows.Forms.Label _lbNombreEmisor;
        private System.Windows.Forms.ListBox _listaDispositivos;
        private System.Windows.Forms.Button _btCambiarDispositivos;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._lbCaptionReproducirEmisor = new System.Windows.Forms.Label();
            this._btCambiarEmisor = new System.Windows.Forms.Button();
            this._lbNombreEmisor = new System.Windows.Forms.Label();
            this._listaDispositivos = new System.Windows.Forms.ListBox();
            this._btCambiarDispositivos = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._lbCaptionReproducirEmisor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._btCambiarEmisor, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbNombreEmisor, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._listaDispositivos, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._btCambiarDispositivos, 0, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(416, 446);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _lbCaptionReproducirEmisor
            // 
            this._lbCaptionReproducirEmisor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbCaptionReproducirEmisor.AutoSize = true;
            this._lbCaptionReproducirEmisor.Location = new System.Drawing.Point(3, 9);
            this._lbCaptionReproducirEmisor.Name = "_lbCaptionReproducirEmisor";
            this._lbCaptionReproducirEmisor.Size = new System.Drawing.Size(115, 13);
            this._lbCaptionReproducirEmisor.TabIndex = 0;
            this._lbCaptionReproducirEmisor.Text = "_CAMBIAR_EMISOR_";
            // 
            // _btCambiarEmisor
            // 
            this._btCambiarEmisor.AutoSize = true;
            this._btCambiarEmisor.Location = new System.Drawing.Point(336, 35);
            this._btCambiarEmisor.Name = "_btCambiarEmisor";
            this._btCambiarEmisor.Size = new System.Drawing.Size(77, 23);
            this._btCambiarEmisor.TabIndex = 1;
            this._btCambiarEmisor.Text = "_CAMBIAR_";
            this._btCambiarEmisor.UseVisualStyleBackColor = true;
            this._btCambiarEmisor.Click += new System.EventHandler(this._btCambiareEmisor_Click);
            // 
            // _lbNombreEmisor
            // 
            this._lbNombreEmisor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbNombreEmisor.AutoSize = true;
            this._lbNombreEmisor.Location = new System.Drawing.Point(3, 40);
            this._lbNombreEmisor.Name = "_lbNombreEmisor";
            this._lbNombreEmisor.Size = new System.Drawing.Size(156, 13);
            this._lbNombreEmisor.TabIndex = 2;
            this._lbNombreEmisor.Text = "_SELECCIONE_UN_EMISOR_";
            // 
            // _listaDispositivos
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._listaDispositivos, 2);
            this._listaDispositivos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listaDispositivos.FormattingEnabled = true;
            this._listaDispositivos.Location = new System.Drawing.Point(3, 64);
            this._listaDispositivos.Name = "_listaDispositivos";
            this._listaDispositivos.Size = new System.Drawing.Size(410, 350);
            this._listaDispositivos.TabIndex = 4;
            // 
            // _btCambiarDispositivos
            // 
            this._btCambiarDispositivos.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btCambiarDispositivos.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._btCambiarDispositivos, 2);
            this._btCambiarDispositivos.Location = new System.Drawing.Point(130, 420);
            this._btCambiarDispositivos.Name = "_btCambiarDispositivos";
            this._btCambiarDispositivos.Size = new System.Drawing.Size(155, 23);
            this._btCambiarDispositivos.TabIndex = 5;
            this._btCambiarDispositivos.Text = "_CAMBIAR DISPOSITIVOS_";
            this._btCambiarDispositivos.UseVisualStyleBackColor = true;
            this._btCambiarDispositivos.Click += new System.EventHandler(this._btCambiarDispositivos_Click);
            // 
            // EditorReproducirEmisorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EditorReproducirEmisorPage";
            this.Size = new System.Drawing.Size(422, 452);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
