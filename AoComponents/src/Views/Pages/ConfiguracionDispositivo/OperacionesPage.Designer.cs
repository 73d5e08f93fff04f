namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    partial class OperacionesPage
    {
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this._btActualizar = new System.Windows.Forms.Button();
            this._btReiniciar = new System.Windows.Forms.Button();
            this._lbVersion = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._linkNextVersion = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btActualizar
            // 
            this._btActualizar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btActualizar.AutoSize = true;
            this._btActualizar.Location = new System.Drawing.Point(113, 53);
            this._btActualizar.Name = "_btActualizar";
            this._btActualizar.Size = new System.Drawing.Size(162, 23);
            this._btActualizar.TabIndex = 1;
            this._btActualizar.Text = "SELECCIONAR ACTUALIZAR";
            this._btActualizar.UseVisualStyleBackColor = true;
            this._btActualizar.Click += new System.EventHandler(this._btActualizar_Click);
            // 
            // _btReiniciar
            // 
            this._btReiniciar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btReiniciar.Location = new System.Drawing.Point(156, 92);
            this._btReiniciar.Name = "_btReiniciar";
            this._btReiniciar.Size = new System.Drawing.Size(75, 23);
            this._btReiniciar.TabIndex = 2;
            this._btReiniciar.Text = "RESET";
            this._btReiniciar.UseVisualStyleBackColor = true;
            this._btReiniciar.Click += new System.EventHandler(this._btReiniciar_Click);
            // 
            // _lbVersion
            // 
            this._lbVersion.AutoSize = true;
            this._lbVersion.Location = new System.Drawing.Point(9, 12);
            this._lbVersion.Name = "_lbVersion";
            this._lbVersion.Size = new System.Drawing.Size(35, 13);
            this._lbVersion.TabIndex = 0;
            this._lbVersion.Text = "label1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._lbVersion, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._btActualizar, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._btReiniciar, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._linkNextVersion, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6, 12, 6, 6);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(388, 131);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _linkNextVersion
            // 
            this._linkNextVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._linkNextVersion.AutoSize = true;
            this._linkNextVersion.Location = new System.Drawing.Point(9, 35);
            this._linkNextVersion.Name = "_linkNextVersion";
            this._linkNextVersion.Size = new System.Drawing.Size(370, 13);
            this._linkNextVersion.TabIndex = 3;
            this._linkNextVersion.TabStop = true;
            this._linkNextVersion.Text = "linkLabel1";
            this._linkNextVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkNextVersion_LinkClicked);
            // 
            // OperacionesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "OperacionesPage";
            this.Size = new System.Drawing.Size(388, 379);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _btActualizar;
        private System.Windows.Forms.Button _btReiniciar;
        private System.Windows.Forms.Label _lbVersion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.LinkLabel _linkNextVersion;
    }
}
