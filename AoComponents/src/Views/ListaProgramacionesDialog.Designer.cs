namespace AoComponents.Views
{
    partial class ListaProgramacionesDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._btCerrar = new System.Windows.Forms.Button();
            this._flowpanelActions = new System.Windows.Forms.FlowLayoutPanel();
            this._btNuevo = new System.Windows.Forms.Button();
            this._btEditar = new System.Windows.Forms.Button();
            this._btBorrar = new System.Windows.Forms.Button();
            this._dgvProgramaciones = new System.Windows.Forms.DataGridView();
            this._colActivado = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._colInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDescripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._chkProgramacionesHabilitadas = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._flowpanelActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvProgramaciones)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btCerrar
            // 
            this._btCerrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btCerrar.Location = new System.Drawing.Point(250, 395);
            this._btCerrar.Name = "_btCerrar";
            this._btCerrar.Size = new System.Drawing.Size(75, 23);
            this._btCerrar.TabIndex = 1;
            this._btCerrar.Text = "_CERRAR";
            this._btCerrar.UseVisualStyleBackColor = true;
            // 
            // _flowpanelActions
            // 
            this._flowpanelActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._flowpanelActions.Controls.Add(this._btNuevo);
            this._flowpanelActions.Controls.Add(this._btEditar);
            this._flowpanelActions.Controls.Add(this._btBorrar);
            this._flowpanelActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._flowpanelActions.Location = new System.Drawing.Point(3, 354);
            this._flowpanelActions.Name = "_flowpanelActions";
            this._flowpanelActions.Size = new System.Drawing.Size(322, 35);
            this._flowpanelActions.TabIndex = 4;
            // 
            // _btNuevo
            // 
            this._btNuevo.Location = new System.Drawing.Point(244, 3);
            this._btNuevo.Name = "_btNuevo";
            this._btNuevo.Size = new System.Drawing.Size(75, 23);
            this._btNuevo.TabIndex = 2;
            this._btNuevo.Text = "_NUEVO_";
            this._btNuevo.UseVisualStyleBackColor = true;
            this._btNuevo.Click += new System.EventHandler(this._btNuevo_Click);
            // 
            // _btEditar
            // 
            this._btEditar.Location = new System.Drawing.Point(163, 3);
            this._btEditar.Name = "_btEditar";
            this._btEditar.Size = new System.Drawing.Size(75, 23);
            this._btEditar.TabIndex = 4;
            this._btEditar.Text = "_EDITAR_";
            this._btEditar.UseVisualStyleBackColor = true;
            this._btEditar.Click += new System.EventHandler(this._btEditar_Click);
            // 
            // _btBorrar
            // 
            this._btBorrar.Location = new System.Drawing.Point(82, 3);
            this._btBorrar.Name = "_btBorrar";
            this._btBorrar.Size = new System.Drawing.Size(75, 23);
            this._btBorrar.TabIndex = 3;
            this._btBorrar.Text = "_BORRAR_";
            this._btBorrar.UseVisualStyleBackColor = true;
            this._btBorrar.Click += new System.EventHandler(this._btBorrar_Click);
            // 
            // _dgvProgramaciones
            // 
            this._dgvProgramaciones.AllowUserToAddRows = false;
            this._dgvProgramaciones.AllowUserToDeleteRows = false;
            this._dgvProgramaciones.AllowUserToResizeColumns = false;
            this._dgvProgramaciones.AllowUserToResizeRows = false;
            this._dgvProgramaciones.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgvProgramaciones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvProgramaciones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colActivado,
            this._colInicio,
            this._colDescripcion});
            this._dgvProgramaciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvProgramaciones.Location = new System.Drawing.Point(6, 33);
            this._dgvProgramaciones.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this._dgvProgramaciones.Name = "_dgvProgramaciones";
            this._dgvProgramaciones.RowHeadersVisible = false;
            this._dgvProgramaciones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvProgramaciones.Size = new System.Drawing.Size(316, 318);
            this._dgvProgramaciones.TabIndex = 5;
            this._dgvProgramaciones.DoubleClick += new System.EventHandler(this._dgvProgramaciones_DoubleClick);
            // 
            // _colActivado
            // 
            this._colActivado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colActivado.DataPropertyName = "Activado";
            this._colActivado.Frozen = true;
            this._colActivado.HeaderText = "";
            this._colActivado.Name = "_colActivado";
            this._colActivado.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._colActivado.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this._colActivado.Width = 19;
            // 
            // _colInicio
            // 
            this._colInicio.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colInicio.DataPropertyName = "Inicio";
            this._colInicio.HeaderText = "_INICIO_";
            this._colInicio.Name = "_colInicio";
            this._colInicio.ReadOnly = true;
            this._colInicio.Width = 76;
            // 
            // _colDescripcion
            // 
            this._colDescripcion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colDescripcion.DataPropertyName = "Descripcion";
            this._colDescripcion.HeaderText = "_DESCRIPCION_";
            this._colDescripcion.Name = "_colDescripcion";
            this._colDescripcion.ReadOnly = true;
            // 
            // _chkProgramacionesHabilitadas
            // 
            this._chkProgramacionesHabilitadas.AutoSize = true;
            this._chkProgramacionesHabilitadas.Location = new System.Drawing.Point(8, 8);
            this._chkProgramacionesHabilitadas.Margin = new System.Windows.Forms.Padding(8);
            this._chkProgramacionesHabilitadas.Name = "_chkProgramacionesHabilitadas";
            this._chkProgramacionesHabilitadas.Size = new System.Drawing.Size(216, 17);
            this._chkProgramacionesHabilitadas.TabIndex = 6;
            this._chkProgramacionesHabilitadas.Text = "_PROGRAMACIONES_HABILITADAS_";
            this._chkProgramacionesHabilitadas.UseVisualStyleBackColor = true;
            this._chkProgramacionesHabilitadas.CheckedChanged += new System.EventHandler(this._chkProgramacionesHabilitadas_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._btCerrar, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._flowpanelActions, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._dgvProgramaciones, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._chkProgramacionesHabilitadas, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(328, 421);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // ListaProgramacionesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btCerrar;
            this.ClientSize = new System.Drawing.Size(328, 421);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListaProgramacionesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ListaProgramacionesDialog";
            this._flowpanelActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvProgramaciones)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _btCerrar;
        private System.Windows.Forms.Button _btNuevo;
        private System.Windows.Forms.Button _btBorrar;
        private System.Windows.Forms.FlowLayoutPanel _flowpanelActions;
        private System.Windows.Forms.Button _btEditar;
        private System.Windows.Forms.DataGridView _dgvProgramaciones;
        private System.Windows.Forms.CheckBox _chkProgramacionesHabilitadas;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colActivado;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colInicio;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colDescripcion;
    }
}
