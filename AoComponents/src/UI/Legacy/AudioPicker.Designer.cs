namespace AoComponents.UI.Legacy
{
    partial class AudioPicker
    {
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox _gboxArchivo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button _btSeleccionarArchivo;
        private System.Windows.Forms.Label _lbDuracionTexto;
        private System.Windows.Forms.Label _lbTituloTexto;
        private System.Windows.Forms.Label _lbDuracionCaption;
        private System.Windows.Forms.Label _lbTituloCaption;
        private System.Windows.Forms.Label _lbArchivo;
        private System.Windows.Forms.ToolTip _ttip;

        /// <summary> 
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._gboxArchivo = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._btSeleccionarArchivo = new System.Windows.Forms.Button();
            this._lbDuracionTexto = new System.Windows.Forms.Label();
            this._lbTituloTexto = new System.Windows.Forms.Label();
            this._lbDuracionCaption = new System.Windows.Forms.Label();
            this._lbTituloCaption = new System.Windows.Forms.Label();
            this._lbArchivo = new System.Windows.Forms.Label();
            this._ttip = new System.Windows.Forms.ToolTip(this.components);
            this._gboxArchivo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gboxArchivo
            // 
            this._gboxArchivo.Controls.Add(this.tableLayoutPanel1);
            this._gboxArchivo.Controls.Add(this._lbDuracionTexto);
            this._gboxArchivo.Controls.Add(this._lbTituloTexto);
            this._gboxArchivo.Controls.Add(this._lbDuracionCaption);
            this._gboxArchivo.Controls.Add(this._lbTituloCaption);
            this._gboxArchivo.Controls.Add(this._lbArchivo);
            this._gboxArchivo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gboxArchivo.Location = new System.Drawing.Point(0, 0);
            this._gboxArchivo.Name = "_gboxArchivo";
            this._gboxArchivo.Size = new System.Drawing.Size(529, 137);
            this._gboxArchivo.TabIndex = 18;
            this._gboxArchivo.TabStop = false;
            this._gboxArchivo.Text = "_ARCHIVO_MENSAJE_";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._btSeleccionarArchivo, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 93);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(517, 38);
            this.tableLayoutPanel1.TabIndex = 21;
            // 
            // _btSeleccionarArchivo
            // 
            this._btSeleccionarArchivo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btSeleccionarArchivo.Location = new System.Drawing.Point(215, 7);
            this._btSeleccionarArchivo.Name = "_btSeleccionarArchivo";
            this._btSeleccionarArchivo.Size = new System.Drawing.Size(87, 23);
            this._btSeleccionarArchivo.TabIndex = 15;
            this._btSeleccionarArchivo.Text = "_EXAMINAR_";
            this._btSeleccionarArchivo.UseVisualStyleBackColor = true;
            this._btSeleccionarArchivo.Click += new System.EventHandler(this._btSeleccionarArchivo_Click);
            // 
            // _lbDuracionTexto
            // 
            this._lbDuracionTexto.AutoSize = true;
            this._lbDuracionTexto.Location = new System.Drawing.Point(182, 70);
            this._lbDuracionTexto.Name = "_lbDuracionTexto";
            this._lbDuracionTexto.Size = new System.Drawing.Size(62, 13);
            this._lbDuracionTexto.TabIndex = 20;
            this._lbDuracionTexto.Text = "<Duracion>";
            // 
            // _lbTituloTexto
            // 
            this._lbTituloTexto.AutoSize = true;
            this._lbTituloTexto.Location = new System.Drawing.Point(182, 45);
            this._lbTituloTexto.Name = "_lbTituloTexto";
            this._lbTituloTexto.Size = new System.Drawing.Size(45, 13);
            this._lbTituloTexto.TabIndex = 19;
            this._lbTituloTexto.Text = "<Titulo>";
            // 
            // _lbDuracionCaption
            // 
            this._lbDuracionCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbDuracionCaption.Location = new System.Drawing.Point(21, 70);
            this._lbDuracionCaption.Name = "_lbDuracionCaption";
            this._lbDuracionCaption.Size = new System.Drawing.Size(100, 20);
            this._lbDuracionCaption.TabIndex = 18;
            this._lbDuracionCaption.Text = "_DURACION_";
            // 
            // _lbTituloCaption
            // 
            this._lbTituloCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbTituloCaption.Location = new System.Drawing.Point(21, 45);
            this._lbTituloCaption.Name = "_lbTituloCaption";
            this._lbTituloCaption.Size = new System.Drawing.Size(100, 20);
            this._lbTituloCaption.TabIndex = 17;
            this._lbTituloCaption.Text = "_TITULO_";
            // 
            // _lbArchivo
            // 
            this._lbArchivo.Location = new System.Drawing.Point(22, 21);
            this._lbArchivo.Name = "_lbArchivo";
            this._lbArchivo.Size = new System.Drawing.Size(484, 13);
            this._lbArchivo.TabIndex = 16;
            this._lbArchivo.Text = "<PATH DE ARCHIVO>";
            // 
            // AudioPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gboxArchivo);
            this.Name = "AudioPicker";
            this.Size = new System.Drawing.Size(529, 137);
            this._gboxArchivo.ResumeLayout(false);
            this._gboxArchivo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
