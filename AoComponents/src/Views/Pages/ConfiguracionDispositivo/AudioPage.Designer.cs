namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    partial class AudioPage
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

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tableRoot = new System.Windows.Forms.TableLayoutPanel();
            this._cboxModoVolumen = new System.Windows.Forms.ComboBox();
            this._lbVolumenCaptura = new System.Windows.Forms.Label();
            this._nudVolumenCaptura = new System.Windows.Forms.NumericUpDown();
            this._lbGananciaSonometro = new System.Windows.Forms.Label();
            this._nudGananciaSonometro = new System.Windows.Forms.NumericUpDown();
            this._lbSonometroSeleccionado = new System.Windows.Forms.Label();
            this._lbModoVolumen = new System.Windows.Forms.Label();
            this._btConfigurarSonometro = new System.Windows.Forms.Button();
            this._tableVolumenesPorAccion = new System.Windows.Forms.TableLayoutPanel();
            this._gboxVolumenesAccion = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this._nudVolumenVoz = new System.Windows.Forms.NumericUpDown();
            this._lbVolumenMensajes = new System.Windows.Forms.Label();
            this._nudVolumenEventos = new System.Windows.Forms.NumericUpDown();
            this._nudVolumenMensajes = new System.Windows.Forms.NumericUpDown();
            this._lbVolumenEventos = new System.Windows.Forms.Label();
            this._lbVolumenVoz = new System.Windows.Forms.Label();
            this._lbVolumenGeneral = new System.Windows.Forms.Label();
            this._nudVolumenGeneral = new System.Windows.Forms.NumericUpDown();
            this._lbBgmDummy = new System.Windows.Forms.Label();
            this._nudBgmDummy = new System.Windows.Forms.NumericUpDown();
            this._lbLatenciaVoip = new System.Windows.Forms.Label();
            this._cboxLatenciaVoip = new System.Windows.Forms.ComboBox();
            this._dingdongVoz = new AoComponents.Views.Pages.ConfiguracionDispositivo.AnnouncementChime();
            this._dingdongMensajes = new AoComponents.Views.Pages.ConfiguracionDispositivo.AnnouncementChime();
            this._lbAuxModeCaption = new System.Windows.Forms.Label();
            this._lbAuxModeHint = new System.Windows.Forms.Label();
            this._cboxAuxMode = new System.Windows.Forms.ComboBox();
            this._error = new System.Windows.Forms.ErrorProvider(this.components);
            this._tableRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenGeneral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenCaptura)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudGananciaSonometro)).BeginInit();
            this._tableVolumenesPorAccion.SuspendLayout();
            this._gboxVolumenesAccion.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenVoz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenEventos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenMensajes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudBgmDummy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._error)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableRoot
            // 
            this._tableRoot.ColumnCount = 2;
            this._tableRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableRoot.Controls.Add(this._cboxModoVolumen, 1, 0);
            this._tableRoot.Controls.Add(this._lbVolumenCaptura, 0, 1);
            this._tableRoot.Controls.Add(this._lbModoVolumen, 0, 0);
            this._tableRoot.Controls.Add(this._nudVolumenCaptura, 1, 1);
            this._tableRoot.Controls.Add(this._lbGananciaSonometro, 0, 2);
            this._tableRoot.Controls.Add(this._nudGananciaSonometro, 1, 2);
            this._tableRoot.Controls.Add(this._lbSonometroSeleccionado, 0, 3);
            this._tableRoot.Controls.Add(this._btConfigurarSonometro, 1, 3);
            this._tableRoot.Controls.Add(this._tableVolumenesPorAccion, 0, 4);
            this._tableRoot.Controls.Add(this._lbLatenciaVoip, 0, 6);
            this._tableRoot.Controls.Add(this._cboxLatenciaVoip, 1, 6);
            this._tableRoot.Controls.Add(this._dingdongVoz, 0, 8);
            this._tableRoot.Controls.Add(this._dingdongMensajes, 0, 7);
            this._tableRoot.Controls.Add(this._lbAuxModeCaption, 0, 8);
            this._tableRoot.Controls.Add(this._lbAuxModeHint, 0, 10);
            this._tableRoot.Controls.Add(this._cboxAuxMode, 1, 9);
            this._tableRoot.Controls.Add(this._lbVolumenGeneral, 0, 5);
            this._tableRoot.Controls.Add(this._nudVolumenGeneral, 1, 5);
            this._tableRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableRoot.Location = new System.Drawing.Point(0, 0);
            this._tableRoot.Name = "_tableRoot";
            this._tableRoot.Padding = new System.Windows.Forms.Padding(3);
            this._tableRoot.RowCount = 12;
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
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
            // _cboxModoVolumen
            // 
            this._cboxModoVolumen.Anchor = System.Windows.Forms.AnchorStyles.Right;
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
            this._lbModoVolumen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbModoVolumen.AutoSize = true;
            this._lbModoVolumen.Location = new System.Drawing.Point(15, 86);
            this._lbModoVolumen.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this._lbModoVolumen.Name = "_lbModoVolumen";
            this._lbModoVolumen.Size = new System.Drawing.Size(153, 13);
            this._lbModoVolumen.TabIndex = 5;
            this._lbModoVolumen.Text = "_MODO_VOLUMEN";
            // 
            // _lbVolumenCaptura
            // 
            this._lbVolumenCaptura.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenCaptura.AutoSize = true;
            this._lbVolumenCaptura.Location = new System.Drawing.Point(15, 32);
            this._lbVolumenCaptura.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._lbVolumenCaptura.Name = "_lbVolumenCaptura";
            this._lbVolumenCaptura.Size = new System.Drawing.Size(129, 13);
            this._lbVolumenCaptura.TabIndex = 1;
            this._lbVolumenCaptura.Text = "_VOLUMEN_CAPTURA_";
            // 
            // _nudVolumenCaptura
            // 
            this._nudVolumenCaptura.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudVolumenCaptura.Location = new System.Drawing.Point(290, 29);
            this._nudVolumenCaptura.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this._nudVolumenCaptura.Name = "_nudVolumenCaptura";
            this._nudVolumenCaptura.Size = new System.Drawing.Size(68, 20);
            this._nudVolumenCaptura.TabIndex = 0;
            this._nudVolumenCaptura.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbGananciaSonometro
            // 
            this._lbGananciaSonometro.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbGananciaSonometro.AutoSize = true;
            this._lbGananciaSonometro.Location = new System.Drawing.Point(15, 58);
            this._lbGananciaSonometro.Margin = new System.Windows.Forms.Padding(12, 0, 3, 0);
            this._lbGananciaSonometro.Name = "_lbGananciaSonometro";
            this._lbGananciaSonometro.Size = new System.Drawing.Size(135, 13);
            this._lbGananciaSonometro.TabIndex = 3;
            this._lbGananciaSonometro.Text = "GANANCIA SONOMETRO";
            // 
            // _nudGananciaSonometro
            // 
            this._nudGananciaSonometro.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudGananciaSonometro.Location = new System.Drawing.Point(290, 55);
            this._nudGananciaSonometro.Margin = new System.Windows.Forms.Padding(3, 3, 22, 3);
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
            // _lbSonometroSeleccionado
            // 
            this._lbSonometroSeleccionado.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbSonometroSeleccionado.AutoSize = true;
            this._lbSonometroSeleccionado.Location = new System.Drawing.Point(15, 86);
            this._lbSonometroSeleccionado.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this._lbSonometroSeleccionado.Name = "_lbSonometroSeleccionado";
            this._lbSonometroSeleccionado.Size = new System.Drawing.Size(153, 13);
            this._lbSonometroSeleccionado.TabIndex = 5;
            this._lbSonometroSeleccionado.Text = "NO HAY SPL CONFIGURADO";
            // 
            // _btConfigurarSonometro
            // 
            this._btConfigurarSonometro.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btConfigurarSonometro.AutoSize = true;
            this._btConfigurarSonometro.Location = new System.Drawing.Point(237, 81);
            this._btConfigurarSonometro.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this._btConfigurarSonometro.Name = "_btConfigurarSonometro";
            this._btConfigurarSonometro.Size = new System.Drawing.Size(121, 23);
            this._btConfigurarSonometro.TabIndex = 2;
            this._btConfigurarSonometro.Text = "CONFIGURAR SPL";
            this._btConfigurarSonometro.UseVisualStyleBackColor = true;
            this._btConfigurarSonometro.Click += new System.EventHandler(this._btConfigurarSonometro_Click);
            // 
            // _tableVolumenesPorAccion
            // 
            this._tableVolumenesPorAccion.AutoSize = true;
            this._tableVolumenesPorAccion.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableVolumenesPorAccion.ColumnCount = 2;
            this._tableRoot.SetColumnSpan(this._tableVolumenesPorAccion, 2);
            this._tableVolumenesPorAccion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableVolumenesPorAccion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableVolumenesPorAccion.Controls.Add(this._gboxVolumenesAccion, 0, 1);
            this._tableVolumenesPorAccion.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableVolumenesPorAccion.Location = new System.Drawing.Point(3, 107);
            this._tableVolumenesPorAccion.Margin = new System.Windows.Forms.Padding(0);
            this._tableVolumenesPorAccion.Name = "_tableVolumenesPorAccion";
            this._tableVolumenesPorAccion.RowCount = 3;
            this._tableVolumenesPorAccion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableVolumenesPorAccion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableVolumenesPorAccion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableVolumenesPorAccion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableVolumenesPorAccion.Size = new System.Drawing.Size(377, 200);
            this._tableVolumenesPorAccion.TabIndex = 3;
            // 
            // _lbVolumenGeneral
            // 
            this._lbVolumenGeneral.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbVolumenGeneral.AutoSize = true;
            this._lbVolumenGeneral.Location = new System.Drawing.Point(10, 6);
            this._lbVolumenGeneral.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this._lbVolumenGeneral.Name = "_lbVolumenGeneral";
            this._lbVolumenGeneral.Size = new System.Drawing.Size(129, 13);
            this._lbVolumenGeneral.TabIndex = 0;
            this._lbVolumenGeneral.Text = "_VOLUMEN_GENERAL_";
            // 
            // _nudVolumenGeneral
            // 
            this._nudVolumenGeneral.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nudVolumenGeneral.Location = new System.Drawing.Point(287, 3);
            this._nudVolumenGeneral.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this._nudVolumenGeneral.Name = "_nudVolumenGeneral";
            this._nudVolumenGeneral.Size = new System.Drawing.Size(68, 20);
            this._nudVolumenGeneral.TabIndex = 0;
            this._nudVolumenGeneral.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _gboxVolumenesAccion
            // 
            this._tableVolumenesPorAccion.SetColumnSpan(this._gboxVolumenesAccion, 2);
            this._gboxVolumenesAccion.Controls.Add(this.tableLayoutPanel12);
            this._gboxVolumenesAccion.Dock = System.Windows.Forms.DockStyle.Top;
            this._gboxVolumenesAccion.Location = new System.Drawing.Point(3, 29);
            this._gboxVolumenesAccion.Name = "_gboxVolumenesAccion";
            this._gboxVolumenesAccion.Size = new System.Drawing.Size(371, 142);
            this._gboxVolumenesAccion.TabIndex = 1;
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.Controls.Add(this._lbBgmDummy, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this._nudBgmDummy, 1, 0);
            this.tableLayoutPanel12.Controls.Add(this._lbVolumenMensajes, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this._nudVolumenMensajes, 1, 1);
            this.tableLayoutPanel12.Controls.Add(this._lbVolumenEventos, 0, 2);
            this.tableLayoutPanel12.Controls.Add(this._nudVolumenEventos, 1, 2);
            this.tableLayoutPanel12.Controls.Add(this._lbVolumenVoz, 0, 3);
            this.tableLayoutPanel12.Controls.Add(this._nudVolumenVoz, 1, 3);
            this.tableLayoutPanel12.Location = new System.Drawing.Point(10, 19);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 4;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(342, 105);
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
            // _lbBgmDummy
            // 
            this._lbBgmDummy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbBgmDummy.AutoSize = true;
            this._lbBgmDummy.Location = new System.Drawing.Point(3, 6);
            this._lbBgmDummy.Name = "_lbBgmDummy";
            this._lbBgmDummy.Size = new System.Drawing.Size(43, 13);
            this._lbBgmDummy.TabIndex = 0;
            this._lbBgmDummy.Text = "_VOLUMEN_GENERAL_";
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
            // _lbLatenciaVoip
            // 
            this._lbLatenciaVoip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbLatenciaVoip.AutoSize = true;
            this._lbLatenciaVoip.Location = new System.Drawing.Point(13, 261);
            this._lbLatenciaVoip.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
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
            this._cboxLatenciaVoip.Location = new System.Drawing.Point(237, 257);
            this._cboxLatenciaVoip.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this._cboxLatenciaVoip.Name = "_cboxLatenciaVoip";
            this._cboxLatenciaVoip.Size = new System.Drawing.Size(121, 21);
            this._cboxLatenciaVoip.TabIndex = 4;
            this._cboxLatenciaVoip.SelectedIndexChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _dingdongVoz
            // 
            this._dingdongVoz.AutoSize = true;
            this._dingdongVoz.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableRoot.SetColumnSpan(this._dingdongVoz, 2);
            this._dingdongVoz.Location = new System.Drawing.Point(6, 368);
            this._dingdongVoz.Name = "_dingdongVoz";
            this._dingdongVoz.PostEnabled = false;
            this._dingdongVoz.PostName = "label4";
            this._dingdongVoz.PrevEnabled = false;
            this._dingdongVoz.PrevName = "label3";
            this._dingdongVoz.Size = new System.Drawing.Size(371, 78);
            this._dingdongVoz.TabIndex = 6;
            this._dingdongVoz.Text = "_SONIDO_PREVIO_Y_CIERRE_VOZ_";
            // 
            // _dingdongMensajes
            // 
            this._dingdongMensajes.AutoSize = true;
            this._dingdongMensajes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableRoot.SetColumnSpan(this._dingdongMensajes, 2);
            this._dingdongMensajes.Location = new System.Drawing.Point(6, 284);
            this._dingdongMensajes.Name = "_dingdongMensajes";
            this._dingdongMensajes.PostEnabled = false;
            this._dingdongMensajes.PostName = "label4";
            this._dingdongMensajes.PrevEnabled = false;
            this._dingdongMensajes.PrevName = "label3";
            this._dingdongMensajes.Size = new System.Drawing.Size(371, 78);
            this._dingdongMensajes.TabIndex = 5;
            this._dingdongMensajes.Text = "_SONIDO_PREVIO_Y_CIERRE_MENSAJES_";
            // 
            // _lbAuxModeCaption
            // 
            this._lbAuxModeCaption.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lbAuxModeCaption.AutoSize = true;
            this._lbAuxModeCaption.Location = new System.Drawing.Point(6, 456);
            this._lbAuxModeCaption.Name = "_lbAuxModeCaption";
            this._lbAuxModeCaption.Size = new System.Drawing.Size(182, 13);
            this._lbAuxModeCaption.TabIndex = 8;
            this._lbAuxModeCaption.Text = "_MODO_AUX_";
            // 
            // _lbAuxModeHint
            // 
            this._lbAuxModeHint.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lbAuxModeHint.AutoSize = true;
            this._tableRoot.SetColumnSpan(this._lbAuxModeHint, 2);
            this._lbAuxModeHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._lbAuxModeHint.Location = new System.Drawing.Point(6, 476);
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
            this._cboxAuxMode.Location = new System.Drawing.Point(194, 452);
            this._cboxAuxMode.Margin = new System.Windows.Forms.Padding(3, 3, 22, 3);
            this._cboxAuxMode.Name = "_cboxAuxMode";
            this._cboxAuxMode.Size = new System.Drawing.Size(164, 21);
            this._cboxAuxMode.TabIndex = 10;
            this._cboxAuxMode.SelectedValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _error
            // 
            this._error.ContainerControl = this;
            // 
            // AudioPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableRoot);
            this.Name = "AudioPage";
            this.Size = new System.Drawing.Size(383, 617);
            this._tableRoot.ResumeLayout(false);
            this._tableRoot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenGeneral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenCaptura)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudGananciaSonometro)).EndInit();
            this._tableVolumenesPorAccion.ResumeLayout(false);
            this._tableVolumenesPorAccion.PerformLayout();
            this._gboxVolumenesAccion.ResumeLayout(false);
            this._gboxVolumenesAccion.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenVoz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenEventos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenMensajes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudBgmDummy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._error)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableRoot;
        private System.Windows.Forms.Label             _lbBgmDummy;
        private System.Windows.Forms.ComboBox _cboxLatenciaVoip;
        private System.Windows.Forms.Label _lbLatenciaVoip;
        private System.Windows.Forms.NumericUpDown       _nudBgmDummy;
        private System.Windows.Forms.Label _lbVolumenGeneral;
        private System.Windows.Forms.NumericUpDown       _nudVolumenGeneral;
        private System.Windows.Forms.Label _lbGananciaSonometro;
        private System.Windows.Forms.NumericUpDown _nudGananciaSonometro;
        private System.Windows.Forms.Label _lbVolumenCaptura;
        private System.Windows.Forms.NumericUpDown _nudVolumenCaptura;
        private System.Windows.Forms.TableLayoutPanel _tableVolumenesPorAccion;
        private System.Windows.Forms.GroupBox _gboxVolumenesAccion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.NumericUpDown _nudVolumenVoz;
        private System.Windows.Forms.Label _lbVolumenMensajes;
        private System.Windows.Forms.Label _lbModoVolumen;
        private System.Windows.Forms.NumericUpDown _nudVolumenEventos;
        private System.Windows.Forms.NumericUpDown _nudVolumenMensajes;
        private System.Windows.Forms.Label _lbVolumenEventos;
        private System.Windows.Forms.Label _lbVolumenVoz;
        private System.Windows.Forms.ComboBox _cboxModoVolumen;
        private System.Windows.Forms.Button _btConfigurarSonometro;
        private System.Windows.Forms.Label _lbSonometroSeleccionado;
        private System.Windows.Forms.ErrorProvider _error;
        AnnouncementChime _dingdongVoz;
        AnnouncementChime _dingdongMensajes;
        private System.Windows.Forms.Label _lbAuxModeCaption;
        private System.Windows.Forms.Label _lbAuxModeHint;
        private System.Windows.Forms.ComboBox _cboxAuxMode;
    }
}
