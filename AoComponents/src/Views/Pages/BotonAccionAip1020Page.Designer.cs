namespace AoComponents.Views.Pages
{
    partial class BotonAccionAip1020Page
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
            this._lbNombreArchivo = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._btBorrar = new System.Windows.Forms.Button();
            this._btSeleccionarArchivo = new System.Windows.Forms.Button();
            this._chkVolumenEspecial = new System.Windows.Forms.CheckBox();
            this._nudVolumenEspecial = new System.Windows.Forms.NumericUpDown();
            this._gboxTitulo = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenEspecial)).BeginInit();
            this._gboxTitulo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNombreArchivo
            // 
            this._lbNombreArchivo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this._lbNombreArchivo, 2);
            this._lbNombreArchivo.Location = new System.Drawing.Point(3, 0);
            this._lbNombreArchivo.Name = "_lbNombreArchivo";
            this._lbNombreArchivo.Size = new System.Drawing.Size(289, 23);
            this._lbNombreArchivo.TabIndex = 0;
            this._lbNombreArchivo.Text = "label1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this._btBorrar);
            this.flowLayoutPanel1.Controls.Add(this._btSeleccionarArchivo);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 26);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(289, 34);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // _btBorrar
            // 
            this._btBorrar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._btBorrar.AutoSize = true;
            this._btBorrar.Location = new System.Drawing.Point(190, 3);
            this._btBorrar.Name = "_btBorrar";
            this._btBorrar.Size = new System.Drawing.Size(96, 23);
            this._btBorrar.TabIndex = 2;
            this._btBorrar.Text = "_BORRaar_";
            this._btBorrar.UseVisualStyleBackColor = true;
            this._btBorrar.Click += new System.EventHandler(this._btBorrar_Click);
            // 
            // _btSeleccionarArchivo
            // 
            this._btSeleccionarArchivo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._btSeleccionarArchivo.AutoSize = true;
            this._btSeleccionarArchivo.Location = new System.Drawing.Point(88, 3);
            this._btSeleccionarArchivo.Name = "_btSeleccionarArchivo";
            this._btSeleccionarArchivo.Size = new System.Drawing.Size(96, 23);
            this._btSeleccionarArchivo.TabIndex = 2;
            this._btSeleccionarArchivo.Text = "_SEleccionar";
            this._btSeleccionarArchivo.UseVisualStyleBackColor = true;
            this._btSeleccionarArchivo.Click += new System.EventHandler(this._btSeleccionarArchivo_Click);
            // 
            // _chkVolumenEspecial
            // 
            this._chkVolumenEspecial.AutoSize = true;
            this._chkVolumenEspecial.Location = new System.Drawing.Point(3, 66);
            this._chkVolumenEspecial.Name = "_chkVolumenEspecial";
            this._chkVolumenEspecial.Size = new System.Drawing.Size(80, 17);
            this._chkVolumenEspecial.TabIndex = 0;
            this._chkVolumenEspecial.Text = "checkBox1";
            this._chkVolumenEspecial.UseVisualStyleBackColor = true;
            this._chkVolumenEspecial.CheckedChanged += new System.EventHandler(this._chkVolumenEspecial_CheckedChanged);
            // 
            // _nudVolumenEspecial
            // 
            this._nudVolumenEspecial.Location = new System.Drawing.Point(89, 66);
            this._nudVolumenEspecial.Name = "_nudVolumenEspecial";
            this._nudVolumenEspecial.Size = new System.Drawing.Size(44, 20);
            this._nudVolumenEspecial.TabIndex = 1;
            this._nudVolumenEspecial.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this._nudVolumenEspecial.ValueChanged += new System.EventHandler(this._nudVolumenEspecial_ValueChanged);
            // 
            // _gboxTitulo
            // 
            this._gboxTitulo.Controls.Add(this.tableLayoutPanel1);
            this._gboxTitulo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gboxTitulo.Location = new System.Drawing.Point(0, 0);
            this._gboxTitulo.Name = "_gboxTitulo";
            this._gboxTitulo.Padding = new System.Windows.Forms.Padding(5);
            this._gboxTitulo.Size = new System.Drawing.Size(305, 338);
            this._gboxTitulo.TabIndex = 1;
            this._gboxTitulo.TabStop = false;
            this._gboxTitulo.Text = "groupBox1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._lbNombreArchivo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._nudVolumenEspecial, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._chkVolumenEspecial, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(295, 315);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // BotonAccionAip1020Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gboxTitulo);
            this.Name = "BotonAccionAip1020Page";
            this.Size = new System.Drawing.Size(305, 338);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenEspecial)).EndInit();
            this._gboxTitulo.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label _lbNombreArchivo;
        private System.Windows.Forms.Button _btBorrar;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _btSeleccionarArchivo;
        private System.Windows.Forms.CheckBox _chkVolumenEspecial;
        private System.Windows.Forms.NumericUpDown _nudVolumenEspecial;
        private System.Windows.Forms.GroupBox _gboxTitulo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
