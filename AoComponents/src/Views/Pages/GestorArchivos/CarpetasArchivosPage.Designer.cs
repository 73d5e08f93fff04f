namespace AoComponents.Views.Pages.GestorArchivos
{
    partial class CarpetasArchivosPage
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
            this.components = new System.ComponentModel.Container();
            this._btAbrirMenu = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this._btDescargarArchivo = new System.Windows.Forms.Button();
            this._btEnviarArchivo = new System.Windows.Forms.Button();
            this._btBorrarArchivo = new System.Windows.Forms.Button();
            this._progressbar = new System.Windows.Forms.ProgressBar();
            this._gridViewFolders = new AoComponents.UI.ReadonlyGridView();
            this._colFolderName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gridViewFiles = new AoComponents.UI.ReadonlyGridView();
            this._colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._contextMenuFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._borrarCarpetaContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._renombrarCarpetaContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._btNuevaCarpeta = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewFiles)).BeginInit();
            this._contextMenuFolders.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btAbrirMenu
            // 
            this._btAbrirMenu.Location = new System.Drawing.Point(113, 3);
            this._btAbrirMenu.Name = "_btAbrirMenu";
            this._btAbrirMenu.Size = new System.Drawing.Size(38, 23);
            this._btAbrirMenu.TabIndex = 2;
            this._btAbrirMenu.Text = "...";
            this._btAbrirMenu.UseVisualStyleBackColor = true;
            this._btAbrirMenu.Click += new System.EventHandler(this._btAbrirMenu_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.73077F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.26923F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._progressbar, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._gridViewFolders, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._gridViewFiles, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(520, 360);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._btNuevaCarpeta);
            this.flowLayoutPanel1.Controls.Add(this._btAbrirMenu);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 327);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(185, 30);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel3.Controls.Add(this._btDescargarArchivo);
            this.flowLayoutPanel3.Controls.Add(this._btEnviarArchivo);
            this.flowLayoutPanel3.Controls.Add(this._btBorrarArchivo);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(194, 327);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(323, 30);
            this.flowLayoutPanel3.TabIndex = 5;
            // 
            // _btDescargarArchivo
            // 
            this._btDescargarArchivo.Location = new System.Drawing.Point(245, 3);
            this._btDescargarArchivo.Name = "_btDescargarArchivo";
            this._btDescargarArchivo.Size = new System.Drawing.Size(75, 23);
            this._btDescargarArchivo.TabIndex = 3;
            this._btDescargarArchivo.Text = "Descargar";
            this._btDescargarArchivo.UseVisualStyleBackColor = true;
            this._btDescargarArchivo.Click += new System.EventHandler(this._btDescargarArchivo_Click);
            // 
            // _btEnviarArchivo
            // 
            this._btEnviarArchivo.Location = new System.Drawing.Point(164, 3);
            this._btEnviarArchivo.Name = "_btEnviarArchivo";
            this._btEnviarArchivo.Size = new System.Drawing.Size(75, 23);
            this._btEnviarArchivo.TabIndex = 4;
            this._btEnviarArchivo.Text = "Enviar";
            this._btEnviarArchivo.UseVisualStyleBackColor = true;
            this._btEnviarArchivo.Click += new System.EventHandler(this._btEnviarArchivo_Click);
            // 
            // _btBorrarArchivo
            // 
            this._btBorrarArchivo.Location = new System.Drawing.Point(83, 3);
            this._btBorrarArchivo.Name = "_btBorrarArchivo";
            this._btBorrarArchivo.Size = new System.Drawing.Size(75, 23);
            this._btBorrarArchivo.TabIndex = 5;
            this._btBorrarArchivo.Text = "Borrar";
            this._btBorrarArchivo.UseVisualStyleBackColor = true;
            this._btBorrarArchivo.Click += new System.EventHandler(this._btBorrarArchivo_Click);
            // 
            // _progressbar
            // 
            this._progressbar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this._progressbar, 2);
            this._progressbar.Location = new System.Drawing.Point(0, 308);
            this._progressbar.Margin = new System.Windows.Forms.Padding(0);
            this._progressbar.Name = "_progressbar";
            this._progressbar.Size = new System.Drawing.Size(520, 16);
            this._progressbar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this._progressbar.TabIndex = 8;
            this._progressbar.Visible = false;
            // 
            // _gridViewFolders
            // 
            this._gridViewFolders.AllowUserToAddRows = false;
            this._gridViewFolders.AllowUserToDeleteRows = false;
            this._gridViewFolders.AllowUserToResizeRows = false;
            this._gridViewFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gridViewFolders.BackgroundColor = System.Drawing.SystemColors.Window;
            this._gridViewFolders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._gridViewFolders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colFolderName});
            this._gridViewFolders.Location = new System.Drawing.Point(3, 3);
            this._gridViewFolders.MultiSelect = false;
            this._gridViewFolders.Name = "_gridViewFolders";
            this._gridViewFolders.ReadOnly = true;
            this._gridViewFolders.RowHeadersVisible = false;
            this._gridViewFolders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._gridViewFolders.Size = new System.Drawing.Size(185, 302);
            this._gridViewFolders.TabIndex = 9;
            // 
            // _colFolderName
            // 
            this._colFolderName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colFolderName.HeaderText = "_NBOMBRE_";
            this._colFolderName.Name = "_colFolderName";
            this._colFolderName.ReadOnly = true;
            // 
            // _gridViewFiles
            // 
            this._gridViewFiles.AllowUserToAddRows = false;
            this._gridViewFiles.AllowUserToDeleteRows = false;
            this._gridViewFiles.AllowUserToResizeRows = false;
            this._gridViewFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gridViewFiles.BackgroundColor = System.Drawing.SystemColors.Window;
            this._gridViewFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._gridViewFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colFileName});
            this._gridViewFiles.Location = new System.Drawing.Point(194, 3);
            this._gridViewFiles.Name = "_gridViewFiles";
            this._gridViewFiles.ReadOnly = true;
            this._gridViewFiles.RowHeadersVisible = false;
            this._gridViewFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._gridViewFiles.Size = new System.Drawing.Size(323, 302);
            this._gridViewFiles.TabIndex = 10;
            // 
            // _colFileName
            // 
            this._colFileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colFileName.HeaderText = "_NBOMBRE_";
            this._colFileName.Name = "_colFileName";
            this._colFileName.ReadOnly = true;
            // 
            // _contextMenuFolders
            // 
            this._contextMenuFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._renombrarCarpetaContextMenuItem,
            this._borrarCarpetaContextMenuItem});
            this._contextMenuFolders.Name = "_contextMenuFolders";
            this._contextMenuFolders.Size = new System.Drawing.Size(134, 48);
            // 
            // _borrarCarpetaContextMenuItem
            // 
            this._borrarCarpetaContextMenuItem.Name = "_borrarCarpetaContextMenuItem";
            this._borrarCarpetaContextMenuItem.Size = new System.Drawing.Size(133, 22);
            this._borrarCarpetaContextMenuItem.Text = "Borrar";
            this._borrarCarpetaContextMenuItem.Click += new System.EventHandler(this._btBorrarCarpeta_Click);
            // 
            // _renombrarCarpetaContextMenuItem
            // 
            this._renombrarCarpetaContextMenuItem.Name = "_renombrarCarpetaContextMenuItem";
            this._renombrarCarpetaContextMenuItem.Size = new System.Drawing.Size(133, 22);
            this._renombrarCarpetaContextMenuItem.Text = "Renombrar";
            this._renombrarCarpetaContextMenuItem.Click += new System.EventHandler(this._btRenombrarCarpeta_Click);
            // 
            // _btNuevaCarpeta
            // 
            this._btNuevaCarpeta.Location = new System.Drawing.Point(3, 3);
            this._btNuevaCarpeta.Name = "_btNuevaCarpeta";
            this._btNuevaCarpeta.Size = new System.Drawing.Size(104, 23);
            this._btNuevaCarpeta.TabIndex = 6;
            this._btNuevaCarpeta.Text = "Nueva carpeta";
            this._btNuevaCarpeta.UseVisualStyleBackColor = true;
            this._btNuevaCarpeta.Click += new System.EventHandler(this._btCrearCarpeta_Click);
            // 
            // CarpetasArchivosPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(520, 360);
            this.Name = "CarpetasArchivosPage";
            this.Size = new System.Drawing.Size(520, 360);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gridViewFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewFiles)).EndInit();
            this._contextMenuFolders.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button _btAbrirMenu;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Button _btDescargarArchivo;
        private System.Windows.Forms.Button _btEnviarArchivo;
        private System.Windows.Forms.Button _btBorrarArchivo;
        private System.Windows.Forms.ProgressBar _progressbar;
        private AoComponents.UI.ReadonlyGridView _gridViewFolders;
        private AoComponents.UI.ReadonlyGridView _gridViewFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colFolderName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colFileName;
        private System.Windows.Forms.ContextMenuStrip _contextMenuFolders;
        private System.Windows.Forms.ToolStripMenuItem _borrarCarpetaContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _renombrarCarpetaContextMenuItem;
        private System.Windows.Forms.Button _btNuevaCarpeta;
    }
}
