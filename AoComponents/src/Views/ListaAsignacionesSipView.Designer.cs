namespace AoComponents.Views
{
    partial class ListaAsignacionesSipView
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this._dgvAsignaciones = new AoComponents.UI.ReadonlyGridView();
            this._btCerrar = new System.Windows.Forms.Button();
            this._colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colSipserver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colExtension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colSetSIPParams = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dgvAsignaciones)).BeginInit();
            this.SuspendLayout();
            // 
            // _dgvAsignaciones
            // 
            this._dgvAsignaciones.AllowUserToAddRows = false;
            this._dgvAsignaciones.AllowUserToDeleteRows = false;
            this._dgvAsignaciones.AllowUserToResizeRows = false;
            this._dgvAsignaciones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dgvAsignaciones.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgvAsignaciones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvAsignaciones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colName,
            this._colSipserver,
            this._colExtension,
            this._colState,
            this._colSetSIPParams});
            this._dgvAsignaciones.Items = null;
            this._dgvAsignaciones.Location = new System.Drawing.Point(12, 12);
            this._dgvAsignaciones.Name = "_dgvAsignaciones";
            this._dgvAsignaciones.ReadOnly = true;
            this._dgvAsignaciones.RowHeadersVisible = false;
            this._dgvAsignaciones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvAsignaciones.Size = new System.Drawing.Size(776, 397);
            this._dgvAsignaciones.TabIndex = 0;
            this._dgvAsignaciones.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvAsignaciones_CellClick);
            this._dgvAsignaciones.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._dgvAsignaciones_CellFormatting);
            // 
            // _btCerrar
            // 
            this._btCerrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btCerrar.Location = new System.Drawing.Point(713, 415);
            this._btCerrar.Name = "_btCerrar";
            this._btCerrar.Size = new System.Drawing.Size(75, 23);
            this._btCerrar.TabIndex = 1;
            this._btCerrar.Text = "Close";
            this._btCerrar.UseVisualStyleBackColor = true;
            // 
            // _colName
            // 
            this._colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colName.DataPropertyName = "Name";
            this._colName.HeaderText = "Name";
            this._colName.Name = "_colName";
            this._colName.ReadOnly = true;
            // 
            // _colSipserver
            // 
            this._colSipserver.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colSipserver.DataPropertyName = "SipServer";
            this._colSipserver.HeaderText = "SIP Server";
            this._colSipserver.Name = "_colSipserver";
            this._colSipserver.ReadOnly = true;
            // 
            // _colExtension
            // 
            this._colExtension.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colExtension.DataPropertyName = "ExtensionName";
            this._colExtension.HeaderText = "Extension";
            this._colExtension.Name = "_colExtension";
            this._colExtension.ReadOnly = true;
            // 
            // _colState
            // 
            this._colState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colState.DataPropertyName = "State";
            this._colState.HeaderText = "State";
            this._colState.Name = "_colState";
            this._colState.ReadOnly = true;
            this._colState.Width = 57;
            // 
            // _colSetSIPParams
            // 
            this._colSetSIPParams.HeaderText = "setsipparams";
            this._colSetSIPParams.Name = "_colSetSIPParams";
            this._colSetSIPParams.ReadOnly = true;
            this._colSetSIPParams.Text = "Configure";
            this._colSetSIPParams.UseColumnTextForButtonValue = true;
            this._colSetSIPParams.Width = 96;
            // 
            // ListaAsignacionesSipView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btCerrar;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this._btCerrar);
            this.Controls.Add(this._dgvAsignaciones);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListaAsignacionesSipView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ListaAsignacionSipView";
            ((System.ComponentModel.ISupportInitialize)(this._dgvAsignaciones)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private UI.ReadonlyGridView _dgvAsignaciones;
        private System.Windows.Forms.Button _btCerrar;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colSipserver;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colExtension;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colState;
        private System.Windows.Forms.DataGridViewButtonColumn _colSetSIPParams;
    }
}
