namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    partial class EntradasSalidasPage
    {
        /// <summary> 
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox _gboxRelesVoip;
        private System.Windows.Forms.GroupBox _gboxSensores;
        private System.Windows.Forms.GroupBox _gboxReles;
        private AoComponents.UI.ReadonlyGridView _sensoresGridView;
        private AoComponents.UI.ReadonlyGridView _voipRelesGridView;
        private AoComponents.UI.ReadonlyGridView _activacionRelesGridView;
        private System.Windows.Forms.FlowLayoutPanel _flowPanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colPosicionReleEstado;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombreReleEstadoReposo;
        private System.Windows.Forms.DataGridViewComboBoxColumn _colActivacionRele;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colPosicionReleVoip;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombreReleVoip;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colActivacionVoip;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colPosicionSensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombreSensorActivacion;
        private System.Windows.Forms.DataGridViewComboBoxColumn _colActivacionSensor;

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
            this._flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._gboxReles = new System.Windows.Forms.GroupBox();
            this._activacionRelesGridView = new AoComponents.UI.ReadonlyGridView();
            this._gboxRelesVoip = new System.Windows.Forms.GroupBox();
            this._voipRelesGridView = new AoComponents.UI.ReadonlyGridView();
            this._gboxSensores = new System.Windows.Forms.GroupBox();
            this._sensoresGridView = new AoComponents.UI.ReadonlyGridView();
            this._colPosicionReleEstado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colNombreReleEstadoReposo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colActivacionRele = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._colPosicionReleVoip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colNombreReleVoip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colActivacionVoip = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._colPosicionSensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colNombreSensorActivacion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colActivacionSensor = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._flowPanel.SuspendLayout();
            this._gboxReles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._activacionRelesGridView)).BeginInit();
            this._gboxRelesVoip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._voipRelesGridView)).BeginInit();
            this._gboxSensores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._sensoresGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _flowPanel
            // 
            this._flowPanel.AutoScroll = true;
            this._flowPanel.Controls.Add(this._gboxReles);
            this._flowPanel.Controls.Add(this._gboxRelesVoip);
            this._flowPanel.Controls.Add(this._gboxSensores);
            this._flowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowPanel.Location = new System.Drawing.Point(0, 0);
            this._flowPanel.Name = "_flowPanel";
            this._flowPanel.Size = new System.Drawing.Size(301, 453);
            this._flowPanel.TabIndex = 3;
            // 
            // _gboxReles
            // 
            this._gboxReles.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._gboxReles.AutoSize = true;
            this._gboxReles.Controls.Add(this._activacionRelesGridView);
            this._gboxReles.Location = new System.Drawing.Point(3, 3);
            this._gboxReles.MinimumSize = new System.Drawing.Size(200, 0);
            this._gboxReles.Name = "_gboxReles";
            this._gboxReles.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this._gboxReles.Size = new System.Drawing.Size(200, 128);
            this._gboxReles.TabIndex = 0;
            this._gboxReles.TabStop = false;
            this._gboxReles.Text = "_RELES_";
            // 
            // _activacionRelesGridView
            // 
            this._activacionRelesGridView.AllowUserToAddRows = false;
            this._activacionRelesGridView.AllowUserToDeleteRows = false;
            this._activacionRelesGridView.AllowUserToResizeRows = false;
            this._activacionRelesGridView.AutoGenerateColumns = false;
            this._activacionRelesGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._activacionRelesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._activacionRelesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colPosicionReleEstado,
            this._colNombreReleEstadoReposo,
            this._colActivacionRele});
            this._activacionRelesGridView.DataSource = new object[0];
            this._activacionRelesGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this._activacionRelesGridView.Items = new object[0];
            this._activacionRelesGridView.Location = new System.Drawing.Point(3, 25);
            this._activacionRelesGridView.Margin = new System.Windows.Forms.Padding(3, 3, 3, 23);
            this._activacionRelesGridView.MinimumSize = new System.Drawing.Size(0, 100);
            this._activacionRelesGridView.Name = "_activacionRelesGridView";
            this._activacionRelesGridView.ReadOnly = true;
            this._activacionRelesGridView.RowHeadersVisible = false;
            this._activacionRelesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._activacionRelesGridView.Size = new System.Drawing.Size(194, 100);
            this._activacionRelesGridView.TabIndex = 1;
            // 
            // _gboxRelesVoip
            // 
            this._gboxRelesVoip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxRelesVoip.AutoSize = true;
            this._gboxRelesVoip.Controls.Add(this._voipRelesGridView);
            this._gboxRelesVoip.Location = new System.Drawing.Point(3, 137);
            this._gboxRelesVoip.MinimumSize = new System.Drawing.Size(200, 0);
            this._gboxRelesVoip.Name = "_gboxRelesVoip";
            this._gboxRelesVoip.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this._gboxRelesVoip.Size = new System.Drawing.Size(200, 128);
            this._gboxRelesVoip.TabIndex = 2;
            this._gboxRelesVoip.TabStop = false;
            this._gboxRelesVoip.Text = "_RELES_VOIP_";
            // 
            // _voipRelesGridView
            // 
            this._voipRelesGridView.AllowUserToAddRows = false;
            this._voipRelesGridView.AllowUserToDeleteRows = false;
            this._voipRelesGridView.AllowUserToResizeRows = false;
            this._voipRelesGridView.AutoGenerateColumns = false;
            this._voipRelesGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._voipRelesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._voipRelesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colPosicionReleVoip,
            this._colNombreReleVoip,
            this._colActivacionVoip});
            this._voipRelesGridView.DataSource = new object[0];
            this._voipRelesGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this._voipRelesGridView.Items = new object[0];
            this._voipRelesGridView.Location = new System.Drawing.Point(3, 25);
            this._voipRelesGridView.Margin = new System.Windows.Forms.Padding(3, 3, 3, 23);
            this._voipRelesGridView.MinimumSize = new System.Drawing.Size(0, 100);
            this._voipRelesGridView.Name = "_voipRelesGridView";
            this._voipRelesGridView.ReadOnly = true;
            this._voipRelesGridView.RowHeadersVisible = false;
            this._voipRelesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._voipRelesGridView.Size = new System.Drawing.Size(194, 100);
            this._voipRelesGridView.TabIndex = 1;
            // 
            // _gboxSensores
            // 
            this._gboxSensores.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._gboxSensores.AutoSize = true;
            this._gboxSensores.Controls.Add(this._sensoresGridView);
            this._gboxSensores.Location = new System.Drawing.Point(3, 271);
            this._gboxSensores.MinimumSize = new System.Drawing.Size(200, 0);
            this._gboxSensores.Name = "_gboxSensores";
            this._gboxSensores.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this._gboxSensores.Size = new System.Drawing.Size(200, 128);
            this._gboxSensores.TabIndex = 1;
            this._gboxSensores.TabStop = false;
            this._gboxSensores.Text = "_SENSORES_";
            // 
            // _sensoresGridView
            // 
            this._sensoresGridView.AllowUserToAddRows = false;
            this._sensoresGridView.AllowUserToDeleteRows = false;
            this._sensoresGridView.AllowUserToResizeRows = false;
            this._sensoresGridView.AutoGenerateColumns = false;
            this._sensoresGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._sensoresGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._sensoresGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colPosicionSensor,
            this._colNombreSensorActivacion,
            this._colActivacionSensor});
            this._sensoresGridView.DataSource = new object[0];
            this._sensoresGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this._sensoresGridView.Items = new object[0];
            this._sensoresGridView.Location = new System.Drawing.Point(3, 25);
            this._sensoresGridView.Margin = new System.Windows.Forms.Padding(3, 3, 3, 23);
            this._sensoresGridView.MinimumSize = new System.Drawing.Size(0, 100);
            this._sensoresGridView.Name = "_sensoresGridView";
            this._sensoresGridView.ReadOnly = true;
            this._sensoresGridView.RowHeadersVisible = false;
            this._sensoresGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._sensoresGridView.Size = new System.Drawing.Size(194, 100);
            this._sensoresGridView.TabIndex = 0;
            // 
            // _colPosicionReleEstado
            // 
            this._colPosicionReleEstado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colPosicionReleEstado.HeaderText = "#";
            this._colPosicionReleEstado.Name = "_colPosicionReleEstado";
            this._colPosicionReleEstado.ReadOnly = true;
            this._colPosicionReleEstado.Width = 39;
            // 
            // _colNombreReleEstadoReposo
            // 
            this._colNombreReleEstadoReposo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombreReleEstadoReposo.DataPropertyName = "Alias";
            this._colNombreReleEstadoReposo.HeaderText = "Nombre";
            this._colNombreReleEstadoReposo.Name = "_colNombreReleEstadoReposo";
            this._colNombreReleEstadoReposo.ReadOnly = true;
            // 
            // _colActivacionRele
            // 
            this._colActivacionRele.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colActivacionRele.DataPropertyName = "RestState";
            this._colActivacionRele.HeaderText = "Activacion";
            this._colActivacionRele.Name = "_colActivacionRele";
            this._colActivacionRele.ReadOnly = true;
            this._colActivacionRele.Width = 63;
            // 
            // _colPosicionReleVoip
            // 
            this._colPosicionReleVoip.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colPosicionReleVoip.HeaderText = "#";
            this._colPosicionReleVoip.Name = "_colPosicionReleVoip";
            this._colPosicionReleVoip.ReadOnly = true;
            this._colPosicionReleVoip.Width = 39;
            // 
            // _colNombreReleVoip
            // 
            this._colNombreReleVoip.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombreReleVoip.DataPropertyName = "Alias";
            this._colNombreReleVoip.HeaderText = "Nombre";
            this._colNombreReleVoip.MaxInputLength = 128;
            this._colNombreReleVoip.Name = "_colNombreReleVoip";
            this._colNombreReleVoip.ReadOnly = true;
            // 
            // _colActivacionVoip
            // 
            this._colActivacionVoip.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colActivacionVoip.DataPropertyName = "IsUsedInVoip";
            this._colActivacionVoip.FalseValue = "false";
            this._colActivacionVoip.HeaderText = "Activacion";
            this._colActivacionVoip.Name = "_colActivacionVoip";
            this._colActivacionVoip.ReadOnly = true;
            this._colActivacionVoip.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._colActivacionVoip.TrueValue = "true";
            this._colActivacionVoip.Width = 63;
            // 
            // _colPosicionSensor
            // 
            this._colPosicionSensor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colPosicionSensor.HeaderText = "#";
            this._colPosicionSensor.Name = "_colPosicionSensor";
            this._colPosicionSensor.ReadOnly = true;
            this._colPosicionSensor.Width = 39;
            // 
            // _colNombreSensorActivacion
            // 
            this._colNombreSensorActivacion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombreSensorActivacion.DataPropertyName = "Alias";
            this._colNombreSensorActivacion.HeaderText = "Nombre";
            this._colNombreSensorActivacion.MaxInputLength = 128;
            this._colNombreSensorActivacion.Name = "_colNombreSensorActivacion";
            this._colNombreSensorActivacion.ReadOnly = true;
            // 
            // _colActivacionSensor
            // 
            this._colActivacionSensor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colActivacionSensor.DataPropertyName = "Activation";
            this._colActivacionSensor.HeaderText = "Activacion";
            this._colActivacionSensor.Name = "_colActivacionSensor";
            this._colActivacionSensor.ReadOnly = true;
            this._colActivacionSensor.Width = 63;
            // 
            // EntradasSalidasPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._flowPanel);
            this.Name = "EntradasSalidasPage";
            this.Size = new System.Drawing.Size(301, 453);
            this._flowPanel.ResumeLayout(false);
            this._flowPanel.PerformLayout();
            this._gboxReles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._activacionRelesGridView)).EndInit();
            this._gboxRelesVoip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._voipRelesGridView)).EndInit();
            this._gboxSensores.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._sensoresGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
