namespace AoComponents.Views
{
    partial class EdicionProgramacionDialog
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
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
            this.components = new System.ComponentModel.Container();
            this._lbHoraInicio = new System.Windows.Forms.Label();
            this._btCancelar = new System.Windows.Forms.Button();
            this._btAceptar = new System.Windows.Forms.Button();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._txDescripcion = new System.Windows.Forms.TextBox();
            this._lbDescripcion = new System.Windows.Forms.Label();
            this._panelControlAccion = new System.Windows.Forms.Panel();
            this._btNuevaAccion = new System.Windows.Forms.Button();
            this._btBorrarAccion = new System.Windows.Forms.Button();
            this._contextMenuNuevasAcciones = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cambiarCanalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cambiarVolumenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reproducirEmisorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.silenciarCanalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._timepickerInicio = new Extended.TimePickerEx();
            this._diasSemanaPicker = new DorteVik.DayOfWeekPicker();
            this._dtPickerFinal = new System.Windows.Forms.DateTimePicker();
            this._checkGroupBoxFechaLimites = new DorteVik.CheckGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._dtPickerInicio = new System.Windows.Forms.DateTimePicker();
            this._lbFechaInicioCaption = new System.Windows.Forms.Label();
            this._lbFechaFinalCaption = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._lbNoHaySeleccion = new System.Windows.Forms.Label();
            this._listaAcciones = new System.Windows.Forms.DataGridView();
            this._colDescripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._contextMenuNuevasAcciones.SuspendLayout();
            this._checkGroupBoxFechaLimites.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listaAcciones)).BeginInit();
            this.SuspendLayout();
            // 
            // _lbHoraInicio
            // 
            this._lbHoraInicio.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._lbHoraInicio.AutoSize = true;
            this._lbHoraInicio.Location = new System.Drawing.Point(3, 60);
            this._lbHoraInicio.Margin = new System.Windows.Forms.Padding(3, 8, 3, 5);
            this._lbHoraInicio.Name = "_lbHoraInicio";
            this._lbHoraInicio.Size = new System.Drawing.Size(88, 13);
            this._lbHoraInicio.TabIndex = 1;
            this._lbHoraInicio.Text = "_HORA_INICIO_";
            // 
            // _btCancelar
            // 
            this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCancelar.Location = new System.Drawing.Point(708, 360);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 3;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;
            this._btCancelar.Click += new System.EventHandler(this._btCancelar_Click);
            // 
            // _btAceptar
            // 
            this._btAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btAceptar.Location = new System.Drawing.Point(627, 360);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new System.Drawing.Size(75, 23);
            this._btAceptar.TabIndex = 4;
            this._btAceptar.Text = "_ACEPTAR_";
            this._btAceptar.UseVisualStyleBackColor = true;
            this._btAceptar.Click += new System.EventHandler(this._btAceptar_Click);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _txDescripcion
            // 
            this._txDescripcion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._txDescripcion.Location = new System.Drawing.Point(3, 29);
            this._txDescripcion.Name = "_txDescripcion";
            this._txDescripcion.Size = new System.Drawing.Size(211, 20);
            this._txDescripcion.TabIndex = 5;
            // 
            // _lbDescripcion
            // 
            this._lbDescripcion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._lbDescripcion.AutoSize = true;
            this._lbDescripcion.Location = new System.Drawing.Point(3, 8);
            this._lbDescripcion.Margin = new System.Windows.Forms.Padding(3, 8, 3, 5);
            this._lbDescripcion.Name = "_lbDescripcion";
            this._lbDescripcion.Size = new System.Drawing.Size(35, 13);
            this._lbDescripcion.TabIndex = 6;
            this._lbDescripcion.Text = "label1";
            // 
            // _panelControlAccion
            // 
            this._panelControlAccion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._panelControlAccion.Location = new System.Drawing.Point(479, 38);
            this._panelControlAccion.Name = "_panelControlAccion";
            this._panelControlAccion.Size = new System.Drawing.Size(304, 316);
            this._panelControlAccion.TabIndex = 8;
            // 
            // _btNuevaAccion
            // 
            this._btNuevaAccion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btNuevaAccion.Location = new System.Drawing.Point(398, 360);
            this._btNuevaAccion.Name = "_btNuevaAccion";
            this._btNuevaAccion.Size = new System.Drawing.Size(75, 23);
            this._btNuevaAccion.TabIndex = 9;
            this._btNuevaAccion.Text = "_NUEVA_";
            this._btNuevaAccion.UseVisualStyleBackColor = true;
            this._btNuevaAccion.Click += new System.EventHandler(this._btNuevaAccion_Click);
            // 
            // _btBorrarAccion
            // 
            this._btBorrarAccion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btBorrarAccion.Location = new System.Drawing.Point(292, 360);
            this._btBorrarAccion.Name = "_btBorrarAccion";
            this._btBorrarAccion.Size = new System.Drawing.Size(75, 23);
            this._btBorrarAccion.TabIndex = 10;
            this._btBorrarAccion.Text = "_BORRAR_";
            this._btBorrarAccion.UseVisualStyleBackColor = true;
            this._btBorrarAccion.Click += new System.EventHandler(this._btBorrarAccion_Click);
            // 
            // _contextMenuNuevasAcciones
            // 
            this._contextMenuNuevasAcciones.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cambiarCanalToolStripMenuItem,
            this.cambiarVolumenToolStripMenuItem,
            this.reproducirEmisorToolStripMenuItem,
            this.silenciarCanalToolStripMenuItem});
            this._contextMenuNuevasAcciones.Name = "_contextMenuNuevasAcciones";
            this._contextMenuNuevasAcciones.Size = new System.Drawing.Size(172, 92);
            // 
            // cambiarCanalToolStripMenuItem
            // 
            this.cambiarCanalToolStripMenuItem.Name = "cambiarCanalToolStripMenuItem";
            this.cambiarCanalToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.cambiarCanalToolStripMenuItem.Text = "Cambiar canal";
            this.cambiarCanalToolStripMenuItem.Click += new System.EventHandler(this.cambiarCanalToolStripMenuItem_Click);
            // 
            // cambiarVolumenToolStripMenuItem
            // 
            this.cambiarVolumenToolStripMenuItem.Name = "cambiarVolumenToolStripMenuItem";
            this.cambiarVolumenToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.cambiarVolumenToolStripMenuItem.Text = "Cambiar volumen";
            this.cambiarVolumenToolStripMenuItem.Click += new System.EventHandler(this.cambiarVolumenToolStripMenuItem_Click);
            // 
            // reproducirEmisorToolStripMenuItem
            // 
            this.reproducirEmisorToolStripMenuItem.Name = "reproducirEmisorToolStripMenuItem";
            this.reproducirEmisorToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.reproducirEmisorToolStripMenuItem.Text = "Reproducir emisor";
            this.reproducirEmisorToolStripMenuItem.Click += new System.EventHandler(this.reproducirEmisorToolStripMenuItem_Click);
            // 
            // silenciarCanalToolStripMenuItem
            // 
            this.silenciarCanalToolStripMenuItem.Name = "silenciarCanalToolStripMenuItem";
            this.silenciarCanalToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.silenciarCanalToolStripMenuItem.Text = "Silenciar canal";
            this.silenciarCanalToolStripMenuItem.Click += new System.EventHandler(this.silenciarCanalToolStripMenuItem_Click);
            // 
            // _timepickerInicio
            // 
            this._timepickerInicio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._timepickerInicio.Hora = 0;
            this._timepickerInicio.Location = new System.Drawing.Point(53, 81);
            this._timepickerInicio.Minuto = 0;
            this._timepickerInicio.Name = "_timepickerInicio";
            this._timepickerInicio.Segundo = 0;
            this._timepickerInicio.Size = new System.Drawing.Size(161, 30);
            this._timepickerInicio.TabIndex = 1;
            this._timepickerInicio.Value = System.TimeSpan.Parse("00:00:00");
            // 
            // _diasSemanaPicker
            // 
            this._diasSemanaPicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._diasSemanaPicker.Cultura = new System.Globalization.CultureInfo("");
            this._diasSemanaPicker.Dias = new System.DayOfWeek[0];
            this._diasSemanaPicker.Location = new System.Drawing.Point(39, 122);
            this._diasSemanaPicker.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this._diasSemanaPicker.MinimumSize = new System.Drawing.Size(150, 50);
            this._diasSemanaPicker.Name = "_diasSemanaPicker";
            this._diasSemanaPicker.Size = new System.Drawing.Size(189, 50);
            this._diasSemanaPicker.TabIndex = 11;
            // 
            // _dtPickerFinal
            // 
            this._dtPickerFinal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dtPickerFinal.Location = new System.Drawing.Point(3, 81);
            this._dtPickerFinal.Name = "_dtPickerFinal";
            this._dtPickerFinal.Size = new System.Drawing.Size(228, 20);
            this._dtPickerFinal.TabIndex = 12;
            // 
            // _checkGroupBoxFechaLimites
            // 
            this._checkGroupBoxFechaLimites.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._checkGroupBoxFechaLimites.Checked = false;
            this._checkGroupBoxFechaLimites.Controls.Add(this.tableLayoutPanel1);
            this._checkGroupBoxFechaLimites.Location = new System.Drawing.Point(12, 201);
            this._checkGroupBoxFechaLimites.Name = "_checkGroupBoxFechaLimites";
            this._checkGroupBoxFechaLimites.Size = new System.Drawing.Size(267, 153);
            this._checkGroupBoxFechaLimites.TabIndex = 13;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._dtPickerInicio, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbFechaInicioCaption, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._lbFechaFinalCaption, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._dtPickerFinal, 0, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(18, 21);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(234, 114);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // _dtPickerInicio
            // 
            this._dtPickerInicio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dtPickerInicio.Location = new System.Drawing.Point(3, 29);
            this._dtPickerInicio.Name = "_dtPickerInicio";
            this._dtPickerInicio.Size = new System.Drawing.Size(228, 20);
            this._dtPickerInicio.TabIndex = 13;
            // 
            // _lbFechaInicioCaption
            // 
            this._lbFechaInicioCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._lbFechaInicioCaption.AutoSize = true;
            this._lbFechaInicioCaption.Location = new System.Drawing.Point(3, 5);
            this._lbFechaInicioCaption.Margin = new System.Windows.Forms.Padding(3, 5, 3, 8);
            this._lbFechaInicioCaption.Name = "_lbFechaInicioCaption";
            this._lbFechaInicioCaption.Size = new System.Drawing.Size(92, 13);
            this._lbFechaInicioCaption.TabIndex = 14;
            this._lbFechaInicioCaption.Text = "_FECHA_INICIO_";
            // 
            // _lbFechaFinalCaption
            // 
            this._lbFechaFinalCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._lbFechaFinalCaption.AutoSize = true;
            this._lbFechaFinalCaption.Location = new System.Drawing.Point(3, 57);
            this._lbFechaFinalCaption.Margin = new System.Windows.Forms.Padding(3, 5, 3, 8);
            this._lbFechaFinalCaption.Name = "_lbFechaFinalCaption";
            this._lbFechaFinalCaption.Size = new System.Drawing.Size(90, 13);
            this._lbFechaFinalCaption.TabIndex = 15;
            this._lbFechaFinalCaption.Text = "_FECHA_FINAL_";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this._lbDescripcion, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._txDescripcion, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._lbHoraInicio, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._diasSemanaPicker, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this._timepickerInicio, 0, 3);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(267, 183);
            this.tableLayoutPanel2.TabIndex = 14;
            // 
            // _lbNoHaySeleccion
            // 
            this._lbNoHaySeleccion.Location = new System.Drawing.Point(482, 190);
            this._lbNoHaySeleccion.Name = "_lbNoHaySeleccion";
            this._lbNoHaySeleccion.Size = new System.Drawing.Size(298, 23);
            this._lbNoHaySeleccion.TabIndex = 15;
            this._lbNoHaySeleccion.Text = "_NO HAY SELECCION_";
            this._lbNoHaySeleccion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _listaAcciones
            // 
            this._listaAcciones.AllowUserToAddRows = false;
            this._listaAcciones.AllowUserToDeleteRows = false;
            this._listaAcciones.AllowUserToResizeColumns = false;
            this._listaAcciones.AllowUserToResizeRows = false;
            this._listaAcciones.BackgroundColor = System.Drawing.SystemColors.Window;
            this._listaAcciones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._listaAcciones.ColumnHeadersVisible = false;
            this._listaAcciones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colDescripcion});
            this._listaAcciones.Location = new System.Drawing.Point(292, 41);
            this._listaAcciones.MultiSelect = false;
            this._listaAcciones.Name = "_listaAcciones";
            this._listaAcciones.ReadOnly = true;
            this._listaAcciones.RowHeadersVisible = false;
            this._listaAcciones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._listaAcciones.Size = new System.Drawing.Size(181, 313);
            this._listaAcciones.TabIndex = 16;
            this._listaAcciones.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._listaAcciones_CellFormatting);
            this._listaAcciones.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._listaAcciones_RowsAdded);
            this._listaAcciones.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this._listaAcciones_RowsRemoved);
            this._listaAcciones.MouseClick += new System.Windows.Forms.MouseEventHandler(this._listaAcciones_MouseClick);
            // 
            // _colDescripcion
            // 
            this._colDescripcion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colDescripcion.DataPropertyName = "Descripcion";
            this._colDescripcion.HeaderText = "_DESCRIPCION_";
            this._colDescripcion.Name = "_colDescripcion";
            this._colDescripcion.ReadOnly = true;
            // 
            // EdicionProgramacionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btCancelar;
            this.ClientSize = new System.Drawing.Size(795, 397);
            this.Controls.Add(this._listaAcciones);
            this.Controls.Add(this._lbNoHaySeleccion);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this._checkGroupBoxFechaLimites);
            this.Controls.Add(this._btBorrarAccion);
            this.Controls.Add(this._btNuevaAccion);
            this.Controls.Add(this._panelControlAccion);
            this.Controls.Add(this._btAceptar);
            this.Controls.Add(this._btCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EdicionProgramacionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EdicionProgramacionDialog";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._contextMenuNuevasAcciones.ResumeLayout(false);
            this._checkGroupBoxFechaLimites.ResumeLayout(false);
            this._checkGroupBoxFechaLimites.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listaAcciones)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lbHoraInicio;
        private Extended.TimePickerEx _timepickerInicio;
        private System.Windows.Forms.Button _btCancelar;
        private System.Windows.Forms.Button _btAceptar;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Button _btBorrarAccion;
        private System.Windows.Forms.Button _btNuevaAccion;
        private System.Windows.Forms.Panel _panelControlAccion;
        private System.Windows.Forms.Label _lbDescripcion;
        private System.Windows.Forms.TextBox _txDescripcion;
        private System.Windows.Forms.ContextMenuStrip _contextMenuNuevasAcciones;
        private System.Windows.Forms.ToolStripMenuItem cambiarCanalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cambiarVolumenToolStripMenuItem;
        private DorteVik.CheckGroupBox _checkGroupBoxFechaLimites;
        private System.Windows.Forms.DateTimePicker _dtPickerFinal;
        private System.Windows.Forms.DateTimePicker _dtPickerInicio;
        private DorteVik.DayOfWeekPicker _diasSemanaPicker;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _lbFechaInicioCaption;
        private System.Windows.Forms.Label _lbFechaFinalCaption;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label _lbNoHaySeleccion;
        private System.Windows.Forms.DataGridView _listaAcciones;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colDescripcion;
        private System.Windows.Forms.ToolStripMenuItem reproducirEmisorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem silenciarCanalToolStripMenuItem;
    }
}
