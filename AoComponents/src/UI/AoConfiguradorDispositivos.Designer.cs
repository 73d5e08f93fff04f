namespace AoComponents.UI
{
    partial class AoConfiguradorDispositivos
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _chkReproducirAudio;
        private SimpleGridView _relesGridView;
        private SimpleGridView _dispositivosGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombreDispositivo;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombreRele;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colActivarRele;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AoConfiguradorDispositivos));
            this._chkReproducirAudio = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._relesGridView = new AoComponents.UI.SimpleGridView();
            this._colNombreRele = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colActivarRele = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._dispositivosGrid = new AoComponents.UI.SimpleGridView();
            this._colNombreDispositivo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._relesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dispositivosGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _chkReproducirAudio
            // 
            this._chkReproducirAudio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._chkReproducirAudio.AutoSize = true;
            this._chkReproducirAudio.Location = new System.Drawing.Point(0, 6);
            this._chkReproducirAudio.Margin = new System.Windows.Forms.Padding(0, 6, 3, 6);
            this._chkReproducirAudio.Name = "_chkReproducirAudio";
            this._chkReproducirAudio.Size = new System.Drawing.Size(281, 17);
            this._chkReproducirAudio.TabIndex = 0;
            this._chkReproducirAudio.Text = "_ESCUCHAR_AUDIO_";
            this._chkReproducirAudio.UseVisualStyleBackColor = true;
            this._chkReproducirAudio.CheckedChanged += new System.EventHandler(this._chkReproducirAudio_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._chkReproducirAudio, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._relesGridView, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(219, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(284, 411);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "error");
            this.imageList1.Images.SetKeyName(1, "warning");
            // 
            // _relesGridView
            // 
            this._relesGridView.AllowUserToAddRows = false;
            this._relesGridView.AllowUserToDeleteRows = false;
            this._relesGridView.AllowUserToResizeRows = false;
            this._relesGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._relesGridView.AutoGenerateColumns = false;
            this._relesGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._relesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._relesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colNombreRele,
            this._colActivarRele});
            this._relesGridView.DataSource = new object[0];
            this._relesGridView.Items = new object[0];
            this._relesGridView.Location = new System.Drawing.Point(0, 29);
            this._relesGridView.Margin = new System.Windows.Forms.Padding(0);
            this._relesGridView.Name = "_relesGridView";
            this._relesGridView.RowHeadersVisible = false;
            this._relesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._relesGridView.Size = new System.Drawing.Size(284, 382);
            this._relesGridView.TabIndex = 1;
            this._relesGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._relesGridView_CellFormatting);
            this._relesGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._relesGridView_CellValueChanged);
            this._relesGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this._relesGridView_CurrentCellDirtyStateChanged);
            // 
            // _colNombreRele
            // 
            this._colNombreRele.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombreRele.DataPropertyName = "Alias";
            this._colNombreRele.HeaderText = "Relé";
            this._colNombreRele.Name = "_colNombreRele";
            this._colNombreRele.ReadOnly = true;
            // 
            // _colActivarRele
            // 
            this._colActivarRele.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colActivarRele.DataPropertyName = "Selected";
            this._colActivarRele.FalseValue = "False";
            this._colActivarRele.HeaderText = "Activar";
            this._colActivarRele.Name = "_colActivarRele";
            this._colActivarRele.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._colActivarRele.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this._colActivarRele.TrueValue = "True";
            this._colActivarRele.Width = 65;
            // 
            // _dispositivosGrid
            // 
            this._dispositivosGrid.AllowUserToAddRows = false;
            this._dispositivosGrid.AllowUserToDeleteRows = false;
            this._dispositivosGrid.AllowUserToResizeRows = false;
            this._dispositivosGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._dispositivosGrid.AutoGenerateColumns = false;
            this._dispositivosGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dispositivosGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dispositivosGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colNombreDispositivo});
            this._dispositivosGrid.DataSource = new object[0];
            this._dispositivosGrid.Items = new object[0];
            this._dispositivosGrid.Location = new System.Drawing.Point(13, 12);
            this._dispositivosGrid.Name = "_dispositivosGrid";
            this._dispositivosGrid.ReadOnly = true;
            this._dispositivosGrid.RowHeadersVisible = false;
            this._dispositivosGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dispositivosGrid.Size = new System.Drawing.Size(186, 411);
            this._dispositivosGrid.TabIndex = 4;
            // 
            // _colNombreDispositivo
            // 
            this._colNombreDispositivo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombreDispositivo.DataPropertyName = "Name";
            this._colNombreDispositivo.HeaderText = "_NOMBRE_";
            this._colNombreDispositivo.Name = "_colNombreDispositivo";
            this._colNombreDispositivo.ReadOnly = true;
            // 
            // AoConfiguradorDispositivos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._dispositivosGrid);
            this.Name = "AoConfiguradorDispositivos";
            this.Size = new System.Drawing.Size(515, 437);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._relesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dispositivosGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
