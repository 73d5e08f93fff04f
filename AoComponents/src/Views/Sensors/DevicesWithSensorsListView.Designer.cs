namespace AoComponents.Views.Sensors
{
    partial class DevicesWithSensorsListView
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
            this._btCerrar = new System.Windows.Forms.Button();
            this._sensorsGridView = new AoComponents.UI.ReadonlyGridView();
            this._lbDispositivos = new System.Windows.Forms.Label();
            this._devicesGridView = new AoComponents.UI.ReadonlyGridView();
            this._colNombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colNombreSensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colValorSensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colUnidades = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDescripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._sensorsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._devicesGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _btCerrar
            // 
            this._btCerrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btCerrar.Location = new System.Drawing.Point(697, 409);
            this._btCerrar.Name = "_btCerrar";
            this._btCerrar.Size = new System.Drawing.Size(75, 23);
            this._btCerrar.TabIndex = 8;
            this._btCerrar.Text = "Cerrar";
            this._btCerrar.UseVisualStyleBackColor = true;
            this._btCerrar.Click += new System.EventHandler(this._btCerrar_Click);
            // 
            // _sensorsGridView
            // 
            this._sensorsGridView.AllowUserToAddRows = false;
            this._sensorsGridView.AllowUserToDeleteRows = false;
            this._sensorsGridView.AllowUserToResizeRows = false;
            this._sensorsGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._sensorsGridView.AutoGenerateColumns = false;
            this._sensorsGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._sensorsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._sensorsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colNombreSensor,
            this._colValorSensor,
            this._colUnidades,
            this._colDescripcion});
            this._sensorsGridView.DataSource = new object[0];
            this._sensorsGridView.Items = new object[0];
            this._sensorsGridView.Location = new System.Drawing.Point(261, 31);
            this._sensorsGridView.Name = "_sensorsGridView";
            this._sensorsGridView.ReadOnly = true;
            this._sensorsGridView.RowHeadersVisible = false;
            this._sensorsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._sensorsGridView.Size = new System.Drawing.Size(511, 372);
            this._sensorsGridView.TabIndex = 7;
            // 
            // _lbDispositivos
            // 
            this._lbDispositivos.AutoSize = true;
            this._lbDispositivos.Location = new System.Drawing.Point(12, 15);
            this._lbDispositivos.Name = "_lbDispositivos";
            this._lbDispositivos.Size = new System.Drawing.Size(82, 13);
            this._lbDispositivos.TabIndex = 6;
            this._lbDispositivos.Text = "DISPOSITIVOS";
            // 
            // _devicesGridView
            // 
            this._devicesGridView.AllowUserToAddRows = false;
            this._devicesGridView.AllowUserToDeleteRows = false;
            this._devicesGridView.AllowUserToResizeRows = false;
            this._devicesGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this._devicesGridView.AutoGenerateColumns = false;
            this._devicesGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._devicesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._devicesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colNombre});
            this._devicesGridView.DataSource = new object[0];
            this._devicesGridView.Items = new object[0];
            this._devicesGridView.Location = new System.Drawing.Point(12, 31);
            this._devicesGridView.Name = "_devicesGridView";
            this._devicesGridView.ReadOnly = true;
            this._devicesGridView.RowHeadersVisible = false;
            this._devicesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._devicesGridView.Size = new System.Drawing.Size(236, 372);
            this._devicesGridView.TabIndex = 5;
            // 
            // _colNombre
            // 
            this._colNombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombre.DataPropertyName = "Name";
            this._colNombre.HeaderText = "Nombre";
            this._colNombre.Name = "_colNombre";
            this._colNombre.ReadOnly = true;
            // 
            // _colNombreSensor
            // 
            this._colNombreSensor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colNombreSensor.DataPropertyName = "Name";
            this._colNombreSensor.HeaderText = "Nombre de sensor";
            this._colNombreSensor.Name = "_colNombreSensor";
            this._colNombreSensor.ReadOnly = true;
            // 
            // _colValorSensor
            // 
            this._colValorSensor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colValorSensor.DataPropertyName = "Value";
            this._colValorSensor.HeaderText = "Valor";
            this._colValorSensor.Name = "_colValorSensor";
            this._colValorSensor.ReadOnly = true;
            this._colValorSensor.Width = 56;
            // 
            // _colUnidades
            // 
            this._colUnidades.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colUnidades.DataPropertyName = "Units";
            this._colUnidades.HeaderText = "Unidades";
            this._colUnidades.Name = "_colUnidades";
            this._colUnidades.ReadOnly = true;
            this._colUnidades.Width = 77;
            // 
            // _colDescripcion
            // 
            this._colDescripcion.DataPropertyName = "ValueDescription";
            this._colDescripcion.HeaderText = "Descripción";
            this._colDescripcion.Name = "_colDescripcion";
            this._colDescripcion.ReadOnly = true;
            // 
            // DevicesWithSensorsListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 441);
            this.Controls.Add(this._btCerrar);
            this.Controls.Add(this._sensorsGridView);
            this.Controls.Add(this._lbDispositivos);
            this.Controls.Add(this._devicesGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DevicesWithSensorsListView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ListaSensoresView";
            ((System.ComponentModel.ISupportInitialize)(this._sensorsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._devicesGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _btCerrar;
        private AoComponents.UI.ReadonlyGridView _sensorsGridView;
        private System.Windows.Forms.Label _lbDispositivos;
        private AoComponents.UI.ReadonlyGridView _devicesGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombreSensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colValorSensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colUnidades;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colDescripcion;
    }
}
