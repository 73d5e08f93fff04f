namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    partial class SonoraAudioPage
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
            this._tableRoot = new System.Windows.Forms.TableLayoutPanel();
            this._tableVolumenesPorAccion = new System.Windows.Forms.TableLayoutPanel();
            this._lbVolumenGeneral = new System.Windows.Forms.Label();
            this._nudVolumenGeneral = new System.Windows.Forms.NumericUpDown();
            this._gboxActionVolumesOptions = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this._nudVolumenVoz = new System.Windows.Forms.NumericUpDown();
            this._lbVolumenMensajes = new System.Windows.Forms.Label();
            this._nudVolumenEventos = new System.Windows.Forms.NumericUpDown();
            this._nudVolumenMensajes = new System.Windows.Forms.NumericUpDown();
            this._lbVolumenEventos = new System.Windows.Forms.Label();
            this._lbVolumenVoz = new System.Windows.Forms.Label();
            this._lbVolumenBgm = new System.Windows.Forms.Label();
            this._nudBgmDummy = new System.Windows.Forms.NumericUpDown();
            this._lbAuxModeCaption = new System.Windows.Forms.Label();
            this._lbAuxModeHint = new System.Windows.Forms.Label();
            this._cboxAuxMode = new System.Windows.Forms.ComboBox();
            this._cboxModoVolumen = new System.Windows.Forms.ComboBox();
            this._lbModoVolumen = new System.Windows.Forms.Label();
            this._gboxSplOptions = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._lbGananciaSonometro = new System.Windows.Forms.Label();
            this._nudGananciaSonometro = new System.Windows.Forms.NumericUpDown();
            this._btConfigurarSonometro = new System.Windows.Forms.Button();
            this._lbRelacionNoConfigurada = new System.Windows.Forms.Label();
            this._dgvRelacionSpl = new AoComponents.UI.ReadonlyGridView();
            this._colDbs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colVolume = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._lbLatenciaVoip = new System.Windows.Forms.Label();
            this._cboxLatenciaVoip = new System.Windows.Forms.ComboBox();
            this._error = new System.Windows.Forms.ErrorProvider(this.components);
            this._tableRoot.SuspendLayout();
            this._tableVolumenesPorAccion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenGeneral)).BeginInit();
            this._gboxActionVolumesOptions.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenVoz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenEventos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenMensajes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudBgmDummy)).BeginInit();
            this._gboxSplOptions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudGananciaSonometro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvRelacionSpl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._error)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableRoot
            // 
            this._tableRoot.ColumnCount = 2;
            this._tableRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableRoot.Controls.Add(this._tableVolumenesPorAccion, 0, 1);
            this._tableRoot.Controls.Add(this._lbAuxModeCaption, 0, 4);
            this._tableRoot.Controls.Add(this._lbAuxModeHint, 0, 5);
            this._tableRoot.Controls.Add(this._cboxAuxMode, 1, 4);
            this._tableRoot.Controls.Add(this._cboxModoVolumen, 1, 0);
            this._tableRoot.Controls.Add(this._lbModoVolumen, 0, 0);
            this._tableRoot.Controls.Add(this._gboxSplOptions, 0, 2);
            this._tableRoot.Controls.Add(this._lbLatenciaVoip, 0, 3);
            this._tableRoot.Controls.Add(this._cboxLatenciaVoip, 1, 3);
            this._tableRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableRoot.Location = new System.Drawing.Point(0, 0);
            this._tableRoot.Name = "_tableRoot";
            this._tableRoot.Padding = new System.Windows.Forms.Padding(3);
            this._tableRoot.RowCount = 7;
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableRoot.Size = new System.Drawing.Size(383, 617);
            this._tableRoot.TabIndex = 0;
            // 
            // _tableVolumenesPorAccion
            // 
            this._tableVolumenesPorAccion.AutoSize = true;
            this._tableVolumenesPorAccion.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableVolumenesPorAccion.ColumnCount = 2;
            this._tableRoot.SetColumnSpan(this._tableVolumenesPorAccion, 2);
            this._tableVolumenesPorAccion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableVolumenesPorAccion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableVolumenesPorAccion.Controls.Add(this._lbVolumenGeneral, 0, 0);
            this._tableVolumenesPorAccion.Controls.Add(this._nudVolumenGeneral, 1, 0);
            this._tableVolumenesPorAccion.Controls.Add(this._gboxActionVolumesOptions, 0, 1);
            this._tableVolumenesPorAccion.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableVolumenesPorAccion.Location = new System.Drawing.Point(3, 44);
            this._tableVolumenesPorAccion.Margin = new System.Windows.Forms.Padding(0);
            this._tableVolumenesPorAccion.Name = "_tableVolumenesPorAccion";
            this._tableVolumenesPorAccion.RowCount = 2;
            this._tableVolumenesPorAccion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableVolumenesPorAccion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableVolumenesPorAccion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableVolumenesPorAccion.Size = new System.Drawing.Size(377, 171);
            this._tableVolumenesPorAccion.TabIndex = 3;
            // 
            // _lbVolumenGeneral
            // 
            this._lbVolumenGeneral.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenGeneral.AutoSize = true;
            this._lbVolumenGeneral.Location = new System.Drawing.Point(10, 6);
            this._lbVolumenGeneral.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this._lbVolumenGeneral.Name = "_lbVolumenGeneral";
            this._lbVolumenGeneral.Size = new System.Drawing.Size(129, 13);
            this._lbVolumenGeneral.TabIndex = 0;
            this._lbVolumenGeneral.Text = "_VOLUMEN_GENERAL_";
            // 
            // _nudVolumenGeneral
            // 
            this._nudVolumenGeneral.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudVolumenGeneral.Location = new System.Drawing.Point(287, 3);
            this._nudVolumenGeneral.Margin = new System.Windows.Forms.Padding(3, 3, 22, 3);
            this._nudVolumenGeneral.Name = "_nudVolumenGeneral";
            this._nudVolumenGeneral.Size = new System.Drawing.Size(68, 20);
            this._nudVolumenGeneral.TabIndex = 0;
            this._nudVolumenGeneral.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _gboxActionVolumesOptions
            // 
            this._gboxActionVolumesOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tableVolumenesPorAccion.SetColumnSpan(this._gboxActionVolumesOptions, 2);
            this._gboxActionVolumesOptions.Controls.Add(this.tableLayoutPanel12);
            this._gboxActionVolumesOptions.Location = new System.Drawing.Point(3, 29);
            this._gboxActionVolumesOptions.Name = "_gboxActionVolumesOptions";
            this._gboxActionVolumesOptions.Size = new System.Drawing.Size(371, 139);
            this._gboxActionVolumesOptions.TabIndex = 2;
            this._gboxActionVolumesOptions.TabStop = false;
            this._gboxActionVolumesOptions.Text = "_VOLUMENES_ACCIONES_";
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.Controls.Add(this._nudVolumenVoz, 1, 3);
            this.tableLayoutPanel12.Controls.Add(this._lbVolumenMensajes, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this._nudVolumenEventos, 1, 2);
            this.tableLayoutPanel12.Controls.Add(this._nudVolumenMensajes, 1, 1);
            this.tableLayoutPanel12.Controls.Add(this._lbVolumenEventos, 0, 2);
            this.tableLayoutPanel12.Controls.Add(this._lbVolumenVoz, 0, 3);
            this.tableLayoutPanel12.Controls.Add(this._lbVolumenBgm, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this._nudBgmDummy, 1, 0);
            this.tableLayoutPanel12.Location = new System.Drawing.Point(11, 19);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 4;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(341, 114);
            this.tableLayoutPanel12.TabIndex = 0;
            // 
            // _nudVolumenVoz
            // 
            this._nudVolumenVoz.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudVolumenVoz.Location = new System.Drawing.Point(270, 89);
            this._nudVolumenVoz.Name = "_nudVolumenVoz";
            this._nudVolumenVoz.Size = new System.Drawing.Size(68, 20);
            this._nudVolumenVoz.TabIndex = 2;
            this._nudVolumenVoz.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbVolumenMensajes
            // 
            this._lbVolumenMensajes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenMensajes.AutoSize = true;
            this._lbVolumenMensajes.Location = new System.Drawing.Point(3, 34);
            this._lbVolumenMensajes.Name = "_lbVolumenMensajes";
            this._lbVolumenMensajes.Size = new System.Drawing.Size(76, 13);
            this._lbVolumenMensajes.TabIndex = 0;
            this._lbVolumenMensajes.Text = "_MENSAJES_";
            // 
            // _nudVolumenEventos
            // 
            this._nudVolumenEventos.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudVolumenEventos.Location = new System.Drawing.Point(270, 59);
            this._nudVolumenEventos.Name = "_nudVolumenEventos";
            this._nudVolumenEventos.Size = new System.Drawing.Size(68, 20);
            this._nudVolumenEventos.TabIndex = 1;
            this._nudVolumenEventos.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _nudVolumenMensajes
            // 
            this._nudVolumenMensajes.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudVolumenMensajes.Location = new System.Drawing.Point(270, 30);
            this._nudVolumenMensajes.Name = "_nudVolumenMensajes";
            this._nudVolumenMensajes.Size = new System.Drawing.Size(68, 20);
            this._nudVolumenMensajes.TabIndex = 0;
            this._nudVolumenMensajes.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbVolumenEventos
            // 
            this._lbVolumenEventos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenEventos.AutoSize = true;
            this._lbVolumenEventos.Location = new System.Drawing.Point(3, 63);
            this._lbVolumenEventos.Name = "_lbVolumenEventos";
            this._lbVolumenEventos.Size = new System.Drawing.Size(70, 13);
            this._lbVolumenEventos.TabIndex = 2;
            this._lbVolumenEventos.Text = "_EVENTOS_";
            // 
            // _lbVolumenVoz
            // 
            this._lbVolumenVoz.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenVoz.AutoSize = true;
            this._lbVolumenVoz.Location = new System.Drawing.Point(3, 92);
            this._lbVolumenVoz.Name = "_lbVolumenVoz";
            this._lbVolumenVoz.Size = new System.Drawing.Size(41, 13);
            this._lbVolumenVoz.TabIndex = 3;
            this._lbVolumenVoz.Text = "_VOZ_";
            // 
            // _lbVolumenBgm
            // 
            this._lbVolumenBgm.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenBgm.AutoSize = true;
            this._lbVolumenBgm.Location = new System.Drawing.Point(3, 6);
            this._lbVolumenBgm.Name = "_lbVolumenBgm";
            this._lbVolumenBgm.Size = new System.Drawing.Size(43, 13);
            this._lbVolumenBgm.TabIndex = 0;
            this._lbVolumenBgm.Text = "_BGM_";
            // 
            // _nudBgmDummy
            // 
            this._nudBgmDummy.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudBgmDummy.Location = new System.Drawing.Point(270, 3);
            this._nudBgmDummy.Name = "_nudBgmDummy";
            this._nudBgmDummy.Size = new System.Drawing.Size(68, 20);
            this._nudBgmDummy.TabIndex = 0;
            this._nudBgmDummy.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbAuxModeCaption
            // 
            this._lbAuxModeCaption.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbAuxModeCaption.AutoSize = true;
            this._lbAuxModeCaption.Location = new System.Drawing.Point(6, 498);
            this._lbAuxModeCaption.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._lbAuxModeCaption.Name = "_lbAuxModeCaption";
            this._lbAuxModeCaption.Size = new System.Drawing.Size(80, 13);
            this._lbAuxModeCaption.TabIndex = 8;
            this._lbAuxModeCaption.Text = "_MODO_AUX_";
            // 
            // _lbAuxModeHint
            // 
            this._lbAuxModeHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbAuxModeHint.AutoSize = true;
            this._tableRoot.SetColumnSpan(this._lbAuxModeHint, 2);
            this._lbAuxModeHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._lbAuxModeHint.Location = new System.Drawing.Point(6, 517);
            this._lbAuxModeHint.Name = "_lbAuxModeHint";
            this._lbAuxModeHint.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this._lbAuxModeHint.Size = new System.Drawing.Size(371, 19);
            this._lbAuxModeHint.TabIndex = 9;
            this._lbAuxModeHint.Text = "label1";
            // 
            // _cboxAuxMode
            // 
            this._cboxAuxMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cboxAuxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxAuxMode.FormattingEnabled = true;
            this._cboxAuxMode.Location = new System.Drawing.Point(194, 493);
            this._cboxAuxMode.Margin = new System.Windows.Forms.Padding(3, 3, 22, 3);
            this._cboxAuxMode.Name = "_cboxAuxMode";
            this._cboxAuxMode.Size = new System.Drawing.Size(164, 21);
            this._cboxAuxMode.TabIndex = 10;
            this._cboxAuxMode.SelectedValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _cboxModoVolumen
            // 
            this._cboxModoVolumen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxModoVolumen.FormattingEnabled = true;
            this._cboxModoVolumen.Location = new System.Drawing.Point(194, 13);
            this._cboxModoVolumen.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._cboxModoVolumen.Name = "_cboxModoVolumen";
            this._cboxModoVolumen.Size = new System.Drawing.Size(161, 21);
            this._cboxModoVolumen.TabIndex = 12;
            // 
            // _lbModoVolumen
            // 
            this._lbModoVolumen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbModoVolumen.AutoSize = true;
            this._lbModoVolumen.Location = new System.Drawing.Point(6, 17);
            this._lbModoVolumen.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._lbModoVolumen.Name = "_lbModoVolumen";
            this._lbModoVolumen.Size = new System.Drawing.Size(182, 13);
            this._lbModoVolumen.TabIndex = 13;
            this._lbModoVolumen.Text = "_MODO_VOLUMEN";
            // 
            // _gboxSplOptions
            // 
            this._gboxSplOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tableRoot.SetColumnSpan(this._gboxSplOptions, 2);
            this._gboxSplOptions.Controls.Add(this.tableLayoutPanel1);
            this._gboxSplOptions.Location = new System.Drawing.Point(6, 218);
            this._gboxSplOptions.Name = "_gboxSplOptions";
            this._gboxSplOptions.Size = new System.Drawing.Size(371, 235);
            this._gboxSplOptions.TabIndex = 11;
            this._gboxSplOptions.TabStop = false;
            this._gboxSplOptions.Text = "SONOMETRO_INTERNO";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._lbGananciaSonometro, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._nudGananciaSonometro, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._btConfigurarSonometro, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._lbRelacionNoConfigurada, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._dgvRelacionSpl, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(365, 216);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // _lbGananciaSonometro
            // 
            this._lbGananciaSonometro.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbGananciaSonometro.AutoSize = true;
            this._lbGananciaSonometro.Location = new System.Drawing.Point(12, 192);
            this._lbGananciaSonometro.Margin = new System.Windows.Forms.Padding(12, 0, 3, 0);
            this._lbGananciaSonometro.Name = "_lbGananciaSonometro";
            this._lbGananciaSonometro.Size = new System.Drawing.Size(135, 13);
            this._lbGananciaSonometro.TabIndex = 3;
            this._lbGananciaSonometro.Text = "GANANCIA SONOMETRO";
            // 
            // _nudGananciaSonometro
            // 
            this._nudGananciaSonometro.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudGananciaSonometro.Location = new System.Drawing.Point(294, 189);
            this._nudGananciaSonometro.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this._nudGananciaSonometro.Name = "_nudGananciaSonometro";
            this._nudGananciaSonometro.Size = new System.Drawing.Size(68, 20);
            this._nudGananciaSonometro.TabIndex = 1;
            this._nudGananciaSonometro.Value = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this._nudGananciaSonometro.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _btConfigurarSonometro
            // 
            this._btConfigurarSonometro.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btConfigurarSonometro.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._btConfigurarSonometro, 2);
            this._btConfigurarSonometro.Location = new System.Drawing.Point(93, 3);
            this._btConfigurarSonometro.Name = "_btConfigurarSonometro";
            this._btConfigurarSonometro.Size = new System.Drawing.Size(178, 23);
            this._btConfigurarSonometro.TabIndex = 2;
            this._btConfigurarSonometro.Text = "CONFIGURAR SPL";
            this._btConfigurarSonometro.UseVisualStyleBackColor = true;
            this._btConfigurarSonometro.Click += new System.EventHandler(this._btConfigurarSonometro_Click);
            // 
            // _lbRelacionNoConfigurada
            // 
            this._lbRelacionNoConfigurada.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbRelacionNoConfigurada.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._lbRelacionNoConfigurada, 2);
            this._lbRelacionNoConfigurada.Location = new System.Drawing.Point(3, 29);
            this._lbRelacionNoConfigurada.Name = "_lbRelacionNoConfigurada";
            this._lbRelacionNoConfigurada.Size = new System.Drawing.Size(359, 13);
            this._lbRelacionNoConfigurada.TabIndex = 4;
            this._lbRelacionNoConfigurada.Text = "_RELACION_NO_CONFIGURADA_";
            this._lbRelacionNoConfigurada.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _dgvRelacionSpl
            // 
            this._dgvRelacionSpl.AllowUserToAddRows = false;
            this._dgvRelacionSpl.AllowUserToDeleteRows = false;
            this._dgvRelacionSpl.AllowUserToResizeRows = false;
            this._dgvRelacionSpl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._dgvRelacionSpl.AutoGenerateColumns = false;
            this._dgvRelacionSpl.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgvRelacionSpl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvRelacionSpl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colDbs,
            this._colVolume});
            this.tableLayoutPanel1.SetColumnSpan(this._dgvRelacionSpl, 2);
            this._dgvRelacionSpl.DataSource = new object[0];
            this._dgvRelacionSpl.Items = new object[0];
            this._dgvRelacionSpl.Location = new System.Drawing.Point(62, 52);
            this._dgvRelacionSpl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this._dgvRelacionSpl.Name = "_dgvRelacionSpl";
            this._dgvRelacionSpl.ReadOnly = true;
            this._dgvRelacionSpl.RowHeadersVisible = false;
            this._dgvRelacionSpl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvRelacionSpl.Size = new System.Drawing.Size(240, 127);
            this._dgvRelacionSpl.TabIndex = 5;
            // 
            // _colDbs
            // 
            this._colDbs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colDbs.DataPropertyName = "DBs";
            this._colDbs.HeaderText = "DBs";
            this._colDbs.Name = "_colDbs";
            this._colDbs.ReadOnly = true;
            // 
            // _colVolume
            // 
            this._colVolume.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colVolume.DataPropertyName = "Volume";
            this._colVolume.HeaderText = "Vol";
            this._colVolume.Name = "_colVolume";
            this._colVolume.ReadOnly = true;
            this._colVolume.Width = 47;
            // 
            // _lbLatenciaVoip
            // 
            this._lbLatenciaVoip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbLatenciaVoip.AutoSize = true;
            this._lbLatenciaVoip.Location = new System.Drawing.Point(13, 470);
            this._lbLatenciaVoip.Margin = new System.Windows.Forms.Padding(10, 10, 3, 3);
            this._lbLatenciaVoip.Name = "_lbLatenciaVoip";
            this._lbLatenciaVoip.Size = new System.Drawing.Size(102, 13);
            this._lbLatenciaVoip.TabIndex = 7;
            this._lbLatenciaVoip.Text = "_LATENCIA_VOIP_";
            // 
            // _cboxLatenciaVoip
            // 
            this._cboxLatenciaVoip.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._cboxLatenciaVoip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxLatenciaVoip.FormattingEnabled = true;
            this._cboxLatenciaVoip.Location = new System.Drawing.Point(237, 466);
            this._cboxLatenciaVoip.Margin = new System.Windows.Forms.Padding(3, 10, 22, 3);
            this._cboxLatenciaVoip.Name = "_cboxLatenciaVoip";
            this._cboxLatenciaVoip.Size = new System.Drawing.Size(121, 21);
            this._cboxLatenciaVoip.TabIndex = 4;
            this._cboxLatenciaVoip.SelectedIndexChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _error
            // 
            this._error.ContainerControl = this;
            // 
            // SonoraAudioPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableRoot);
            this.Name = "SonoraAudioPage";
            this.Size = new System.Drawing.Size(383, 617);
            this._tableRoot.ResumeLayout(false);
            this._tableRoot.PerformLayout();
            this._tableVolumenesPorAccion.ResumeLayout(false);
            this._tableVolumenesPorAccion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenGeneral)).EndInit();
            this._gboxActionVolumesOptions.ResumeLayout(false);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenVoz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenEventos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenMensajes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudBgmDummy)).EndInit();
            this._gboxSplOptions.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudGananciaSonometro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvRelacionSpl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._error)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel _tableRoot;
        private System.Windows.Forms.Label _lbVolumenGeneral;
        private System.Windows.Forms.ComboBox _cboxLatenciaVoip;
        private System.Windows.Forms.Label _lbLatenciaVoip;
        private System.Windows.Forms.NumericUpDown _nudVolumenGeneral;
        private System.Windows.Forms.Label _lbGananciaSonometro;
        private System.Windows.Forms.NumericUpDown _nudGananciaSonometro;
        private System.Windows.Forms.TableLayoutPanel _tableVolumenesPorAccion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.NumericUpDown _nudVolumenVoz;
        private System.Windows.Forms.Label _lbVolumenMensajes;
        private System.Windows.Forms.NumericUpDown _nudVolumenEventos;
        private System.Windows.Forms.NumericUpDown _nudVolumenMensajes;
        private System.Windows.Forms.Label _lbVolumenEventos;
        private System.Windows.Forms.Label _lbVolumenVoz;
        private System.Windows.Forms.Button _btConfigurarSonometro;
        private System.Windows.Forms.ErrorProvider _error;
        private System.Windows.Forms.Label _lbAuxModeCaption;
        private System.Windows.Forms.Label _lbAuxModeHint;
        private System.Windows.Forms.ComboBox _cboxAuxMode;
        private System.Windows.Forms.GroupBox _gboxSplOptions;
        private System.Windows.Forms.ComboBox _cboxModoVolumen;
        private System.Windows.Forms.Label _lbModoVolumen;
        private System.Windows.Forms.GroupBox _gboxActionVolumesOptions;
        private System.Windows.Forms.Label _lbVolumenBgm;
        private System.Windows.Forms.NumericUpDown _nudBgmDummy;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _lbRelacionNoConfigurada;
        private AoComponents.UI.ReadonlyGridView _dgvRelacionSpl;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colDbs;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colVolume;
    }
}
