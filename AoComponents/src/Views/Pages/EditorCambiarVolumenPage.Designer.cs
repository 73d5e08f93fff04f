namespace AoComponents.Views.Pages
{
    partial class EditorCambiarVolumenPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _lbCaptionCambioVolumen;
        private System.Windows.Forms.ListBox _listaDispositivos;
        private System.Windows.Forms.Button _btCambiarDispositivos;
        private System.Windows.Forms.NumericUpDown _updownVolumenFijo;
        private System.Windows.Forms.Label _lbVolumenFijo;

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
            this._lbCaptionCambioVolumen = new System.Windows.Forms.Label();
            this._listaDispositivos = new System.Windows.Forms.ListBox();
            this._btCambiarDispositivos = new System.Windows.Forms.Button();
            this._updownVolumenFijo = new System.Windows.Forms.NumericUpDown();
            this._lbVolumenFijo = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._updownVolumenFijo)).BeginInit();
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
            this.tableLayoutPanel1.Controls.Add(this._lbCaptionCambioVolumen, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._listaDispositivos, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._btCambiarDispositivos, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._updownVolumenFijo, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbVolumenFijo, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(416, 446);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _lbCaptionCambioVolumen
            // 
            this._lbCaptionCambioVolumen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbCaptionCambioVolumen.AutoSize = true;
            this._lbCaptionCambioVolumen.Location = new System.Drawing.Point(3, 9);
            this._lbCaptionCambioVolumen.Name = "_lbCaptionCanal";
            this._lbCaptionCambioVolumen.Size = new System.Drawing.Size(108, 13);
            this._lbCaptionCambioVolumen.TabIndex = 0;
            this._lbCaptionCambioVolumen.Text = "_CAMBIAR_CANAL_";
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
            // _updownVolumenFijo
            // 
            this._updownVolumenFijo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._updownVolumenFijo.Location = new System.Drawing.Point(366, 37);
            this._updownVolumenFijo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this._updownVolumenFijo.Name = "_updownVolumenFijo";
            this._updownVolumenFijo.Size = new System.Drawing.Size(47, 20);
            this._updownVolumenFijo.TabIndex = 9;
            this._updownVolumenFijo.ValueChanged += new System.EventHandler(this._updown_ValueChanged);
            // 
            // _lbVolumenFijo
            // 
            this._lbVolumenFijo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenFijo.AutoSize = true;
            this._lbVolumenFijo.Location = new System.Drawing.Point(3, 40);
            this._lbVolumenFijo.Name = "_lbVolumenFijo";
            this._lbVolumenFijo.Size = new System.Drawing.Size(72, 13);
            this._lbVolumenFijo.TabIndex = 10;
            this._lbVolumenFijo.Text = "_VOLUMEN_";
            // 
            // EditorCambiarVolumenPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EditorCambiarVolumenPage";
            this.Size = new System.Drawing.Size(422, 452);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._updownVolumenFijo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
