namespace AoComponents.Views.Pages.ChannelPlayers
{
    partial class FolderPlayersPage
    {
        /// <summary> 
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView _listaCarpetas;
        private System.Windows.Forms.Button _btActivar;
        private System.Windows.Forms.Button _btDesactivar;
        private System.Windows.Forms.Button _btActivarComo;
        private System.Windows.Forms.FlowLayoutPanel _panelAcciones;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ColumnHeader _colNombrePlayer;
        private System.Windows.Forms.ImageList _imageList;
        private System.Windows.Forms.ColumnHeader _colNombrePista;
        private System.Windows.Forms.ColumnHeader _colDuracion;
        private System.Windows.Forms.ListView _listaPistas;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label _lbDuracionTotal;
        private System.Windows.Forms.Label _lbInfo;

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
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
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Activos", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("No activos", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Nombre de carpeta 1 (Carpeta 1)", "player");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Carpeta 2", "player");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Carpeta 3", "folder");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Carpeta 4", "folder");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderPlayersPage));
            this._listaCarpetas = new System.Windows.Forms.ListView();
            this._colNombrePlayer = new System.Windows.Forms.ColumnHeader();
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this._btActivar = new System.Windows.Forms.Button();
            this._btDesactivar = new System.Windows.Forms.Button();
            this._btActivarComo = new System.Windows.Forms.Button();
            this._panelAcciones = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._listaPistas = new System.Windows.Forms.ListView();
            this._colNombrePista = new System.Windows.Forms.ColumnHeader();
            this._colDuracion = new System.Windows.Forms.ColumnHeader();
            this._lbDuracionTotal = new System.Windows.Forms.Label();
            this._lbInfo = new System.Windows.Forms.Label();
            this._panelAcciones.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listaCarpetas
            // 
            this._listaCarpetas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listaCarpetas.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colNombrePlayer});
            this._listaCarpetas.FullRowSelect = true;
            listViewGroup3.Header = "Activos";
            listViewGroup3.Name = "carpetas_activadas";
            listViewGroup4.Header = "No activos";
            listViewGroup4.Name = "carpetas_desactivadas";
            this._listaCarpetas.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup3,
            listViewGroup4});
            this._listaCarpetas.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listaCarpetas.HideSelection = false;
            listViewItem3.Group = listViewGroup3;
            listViewItem4.Group = listViewGroup3;
            listViewItem5.Group = listViewGroup4;
            listViewItem6.Group = listViewGroup4;
            this._listaCarpetas.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6});
            this._listaCarpetas.LargeImageList = this._imageList;
            this._listaCarpetas.Location = new System.Drawing.Point(3, 41);
            this._listaCarpetas.MultiSelect = false;
            this._listaCarpetas.Name = "_listaCarpetas";
            this._listaCarpetas.Size = new System.Drawing.Size(424, 327);
            this._listaCarpetas.TabIndex = 0;
            this._listaCarpetas.UseCompatibleStateImageBehavior = false;
            this._listaCarpetas.SelectedIndexChanged += new System.EventHandler(this._listaCarpetas_SelectedIndexChanged);
            // 
            // _colNombrePlayer
            // 
            this._colNombrePlayer.Text = "Nombre";
            this._colNombrePlayer.Width = 300;
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName(0, "folder");
            this._imageList.Images.SetKeyName(1, "player");
            // 
            // _btActivar
            // 
            this._btActivar.AutoSize = true;
            this._btActivar.Location = new System.Drawing.Point(3, 3);
            this._btActivar.Name = "_btActivar";
            this._btActivar.Size = new System.Drawing.Size(75, 23);
            this._btActivar.TabIndex = 1;
            this._btActivar.Text = "Activar";
            this._btActivar.UseVisualStyleBackColor = true;
            this._btActivar.Click += new System.EventHandler(this._btActivar_Click);
            // 
            // _btDesactivar
            // 
            this._btDesactivar.AutoSize = true;
            this._btDesactivar.Location = new System.Drawing.Point(194, 3);
            this._btDesactivar.Name = "_btDesactivar";
            this._btDesactivar.Size = new System.Drawing.Size(75, 23);
            this._btDesactivar.TabIndex = 2;
            this._btDesactivar.Text = "Desactivar";
            this._btDesactivar.UseVisualStyleBackColor = true;
            this._btDesactivar.Click += new System.EventHandler(this._btDesactivar_Click);
            // 
            // _btActivarComo
            // 
            this._btActivarComo.AutoSize = true;
            this._btActivarComo.Location = new System.Drawing.Point(84, 3);
            this._btActivarComo.Name = "_btActivarComo";
            this._btActivarComo.Size = new System.Drawing.Size(104, 23);
            this._btActivarComo.TabIndex = 3;
            this._btActivarComo.Text = "Activar como...";
            this._btActivarComo.UseVisualStyleBackColor = true;
            this._btActivarComo.Click += new System.EventHandler(this._btActivarComo_Click);
            // 
            // _panelAcciones
            // 
            this._panelAcciones.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._panelAcciones.Controls.Add(this._btActivar);
            this._panelAcciones.Controls.Add(this._btActivarComo);
            this._panelAcciones.Controls.Add(this._btDesactivar);
            this._panelAcciones.Location = new System.Drawing.Point(3, 374);
            this._panelAcciones.Name = "_panelAcciones";
            this._panelAcciones.Size = new System.Drawing.Size(424, 31);
            this._panelAcciones.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._panelAcciones, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._listaCarpetas, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbInfo, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(725, 408);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this._listaPistas, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._lbDuracionTotal, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(430, 38);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.26145F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.738544F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(295, 333);
            this.tableLayoutPanel2.TabIndex = 7;
            // 
            // _listaPistas
            // 
            this._listaPistas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listaPistas.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colNombrePista,
            this._colDuracion});
            this._listaPistas.FullRowSelect = true;
            this._listaPistas.HideSelection = false;
            this._listaPistas.Location = new System.Drawing.Point(3, 3);
            this._listaPistas.Name = "_listaPistas";
            this._listaPistas.Size = new System.Drawing.Size(289, 304);
            this._listaPistas.TabIndex = 6;
            this._listaPistas.UseCompatibleStateImageBehavior = false;
            this._listaPistas.View = System.Windows.Forms.View.Details;
            // 
            // _colNombrePista
            // 
            this._colNombrePista.Text = "Pista";
            this._colNombrePista.Width = 176;
            // 
            // _colDuracion
            // 
            this._colDuracion.Text = "Duración";
            this._colDuracion.Width = 91;
            // 
            // _lbDuracionTotal
            // 
            this._lbDuracionTotal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbDuracionTotal.AutoSize = true;
            this._lbDuracionTotal.Location = new System.Drawing.Point(3, 315);
            this._lbDuracionTotal.Name = "_lbDuracionTotal";
            this._lbDuracionTotal.Size = new System.Drawing.Size(35, 13);
            this._lbDuracionTotal.TabIndex = 7;
            this._lbDuracionTotal.Text = "label1";
            // 
            // _lbInfo
            // 
            this._lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbInfo.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._lbInfo, 2);
            this._lbInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this._lbInfo.Location = new System.Drawing.Point(3, 3);
            this._lbInfo.Margin = new System.Windows.Forms.Padding(3, 3, 3, 9);
            this._lbInfo.Name = "_lbInfo";
            this._lbInfo.Size = new System.Drawing.Size(719, 26);
            this._lbInfo.TabIndex = 8;
            this._lbInfo.Text = resources.GetString("_lbInfo.Text");
            // 
            // FolderPlayersPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FolderPlayersPage";
            this.Size = new System.Drawing.Size(725, 408);
            this._panelAcciones.ResumeLayout(false);
            this._panelAcciones.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
