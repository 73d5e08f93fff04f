namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    partial class SipPage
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SipPage));
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this._gboxRelesSip = new System.Windows.Forms.GroupBox();
            this._relesGridView = new AoComponents.UI.ReadonlyGridView();
            this._colPosicionReleVoip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colNombreReleVoip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colActivacionVoip = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._gboxSipOpciones = new System.Windows.Forms.GroupBox();
            this._lbVolumenSip = new System.Windows.Forms.Label();
            this._nudVolumenSip = new System.Windows.Forms.NumericUpDown();
            this._gboxServidor = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._txPuertoAudioFin = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._txPuertoAudioInicio = new System.Windows.Forms.MaskedTextBox();
            this._lbSipPassword = new System.Windows.Forms.Label();
            this._lbServerIP = new System.Windows.Forms.Label();
            this._lbSipUsuario = new System.Windows.Forms.Label();
            this._lbPuertoSip = new System.Windows.Forms.Label();
            this._lbRangoPuertosAudioSip = new System.Windows.Forms.Label();
            this._txSipServerPort = new System.Windows.Forms.MaskedTextBox();
            this._txSipUsuario = new System.Windows.Forms.TextBox();
            this._txSipPassword = new System.Windows.Forms.TextBox();
            this._ipaddrIP = new DorteVik.IPAddressControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._lbEstadoSipActual = new System.Windows.Forms.Label();
            this._chkSipActivado = new System.Windows.Forms.CheckBox();
            this._lbIconoLlamando = new System.Windows.Forms.Label();
            this._lbEstadoSipCaption = new System.Windows.Forms.Label();
            this.tableLayoutPanel10.SuspendLayout();
            this._gboxRelesSip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._relesGridView)).BeginInit();
            this._gboxSipOpciones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenSip)).BeginInit();
            this._gboxServidor.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.ColumnCount = 1;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel10.Controls.Add(this._gboxRelesSip, 0, 3);
            this.tableLayoutPanel10.Controls.Add(this._gboxSipOpciones, 0, 3);
            this.tableLayoutPanel10.Controls.Add(this._gboxServidor, 0, 0);
            this.tableLayoutPanel10.Location = new System.Drawing.Point(2, 35);
            this.tableLayoutPanel10.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 4;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel10.Size = new System.Drawing.Size(380, 402);
            this.tableLayoutPanel10.TabIndex = 0;
            // 
            // _gboxRelesSip
            // 
            this._gboxRelesSip.Controls.Add(this._relesGridView);
            this._gboxRelesSip.Location = new System.Drawing.Point(3, 176);
            this._gboxRelesSip.Name = "_gboxRelesSip";
            this._gboxRelesSip.Size = new System.Drawing.Size(369, 140);
            this._gboxRelesSip.TabIndex = 1;
            this._gboxRelesSip.TabStop = false;
            this._gboxRelesSip.Text = "_RELES_SIP_";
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
            this._colPosicionReleVoip,
            this._colNombreReleVoip,
            this._colActivacionVoip});
            this._relesGridView.DataSource = new object[0];
            this._relesGridView.Items = new object[0];
            this._relesGridView.Location = new System.Drawing.Point(9, 19);
            this._relesGridView.Margin = new System.Windows.Forms.Padding(3, 3, 3, 23);
            this._relesGridView.MinimumSize = new System.Drawing.Size(0, 100);
            this._relesGridView.Name = "_relesGridView";
            this._relesGridView.ReadOnly = true;
            this._relesGridView.RowHeadersVisible = false;
            this._relesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._relesGridView.Size = new System.Drawing.Size(354, 114);
            this._relesGridView.TabIndex = 2;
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
            this._colActivacionVoip.DataPropertyName = "Active";
            this._colActivacionVoip.FalseValue = "false";
            this._colActivacionVoip.HeaderText = "Activacion";
            this._colActivacionVoip.Name = "_colActivacionVoip";
            this._colActivacionVoip.ReadOnly = true;
            this._colActivacionVoip.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._colActivacionVoip.TrueValue = "true";
            this._colActivacionVoip.Width = 63;
            // 
            // _gboxSipOpciones
            // 
            this._gboxSipOpciones.Controls.Add(this._lbVolumenSip);
            this._gboxSipOpciones.Controls.Add(this._nudVolumenSip);
            this._gboxSipOpciones.Location = new System.Drawing.Point(3, 322);
            this._gboxSipOpciones.Name = "_gboxSipOpciones";
            this._gboxSipOpciones.Size = new System.Drawing.Size(369, 45);
            this._gboxSipOpciones.TabIndex = 2;
            this._gboxSipOpciones.TabStop = false;
            this._gboxSipOpciones.Text = "_OPCIONES_";
            // 
            // _lbVolumenSip
            // 
            this._lbVolumenSip.AutoSize = true;
            this._lbVolumenSip.Location = new System.Drawing.Point(14, 22);
            this._lbVolumenSip.Name = "_lbVolumenSip";
            this._lbVolumenSip.Size = new System.Drawing.Size(95, 13);
            this._lbVolumenSip.TabIndex = 2;
            this._lbVolumenSip.Text = "_VOLUMEN_SIP_";
            // 
            // _nudVolumenSip
            // 
            this._nudVolumenSip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._nudVolumenSip.Location = new System.Drawing.Point(297, 15);
            this._nudVolumenSip.Margin = new System.Windows.Forms.Padding(5);
            this._nudVolumenSip.Name = "_nudVolumenSip";
            this._nudVolumenSip.Size = new System.Drawing.Size(56, 20);
            this._nudVolumenSip.TabIndex = 0;
            this._nudVolumenSip.ValueChanged += new System.EventHandler(this.Control_Changed);
            // 
            // _gboxServidor
            // 
            this._gboxServidor.Controls.Add(this.tableLayoutPanel5);
            this._gboxServidor.Location = new System.Drawing.Point(3, 3);
            this._gboxServidor.Name = "_gboxServidor";
            this._gboxServidor.Size = new System.Drawing.Size(369, 167);
            this._gboxServidor.TabIndex = 0;
            this._gboxServidor.TabStop = false;
            this._gboxServidor.Text = "_SERVER_";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Controls.Add(this.flowLayoutPanel2, 1, 4);
            this.tableLayoutPanel5.Controls.Add(this._lbSipPassword, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this._lbServerIP, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this._lbSipUsuario, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this._lbPuertoSip, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this._lbRangoPuertosAudioSip, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this._txSipServerPort, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this._txSipUsuario, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this._txSipPassword, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this._ipaddrIP, 1, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 6;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(363, 148);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel2.Controls.Add(this._txPuertoAudioFin);
            this.flowLayoutPanel2.Controls.Add(this.label2);
            this.flowLayoutPanel2.Controls.Add(this._txPuertoAudioInicio);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(215, 104);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(148, 28);
            this.flowLayoutPanel2.TabIndex = 4;
            // 
            // _txPuertoAudioFin
            // 
            this._txPuertoAudioFin.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._txPuertoAudioFin.HidePromptOnLeave = true;
            this._txPuertoAudioFin.Location = new System.Drawing.Point(90, 3);
            this._txPuertoAudioFin.Mask = "99999";
            this._txPuertoAudioFin.Name = "_txPuertoAudioFin";
            this._txPuertoAudioFin.PromptChar = ' ';
            this._txPuertoAudioFin.Size = new System.Drawing.Size(55, 20);
            this._txPuertoAudioFin.TabIndex = 1;
            this._txPuertoAudioFin.ValidatingType = typeof(int);
            this._txPuertoAudioFin.TextChanged += new System.EventHandler(this.Control_Changed);
            this._txPuertoAudioFin.Validating += new System.ComponentModel.CancelEventHandler(this.MaskedTextBox_Port_Validating);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(74, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "-";
            // 
            // _txPuertoAudioInicio
            // 
            this._txPuertoAudioInicio.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._txPuertoAudioInicio.HidePromptOnLeave = true;
            this._txPuertoAudioInicio.Location = new System.Drawing.Point(13, 3);
            this._txPuertoAudioInicio.Mask = "99999";
            this._txPuertoAudioInicio.Name = "_txPuertoAudioInicio";
            this._txPuertoAudioInicio.PromptChar = ' ';
            this._txPuertoAudioInicio.Size = new System.Drawing.Size(55, 20);
            this._txPuertoAudioInicio.TabIndex = 0;
            this._txPuertoAudioInicio.ValidatingType = typeof(int);
            this._txPuertoAudioInicio.TextChanged += new System.EventHandler(this.Control_Changed);
            this._txPuertoAudioInicio.Validating += new System.ComponentModel.CancelEventHandler(this.MaskedTextBox_Port_Validating);
            // 
            // _lbSipPassword
            // 
            this._lbSipPassword.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbSipPassword.AutoSize = true;
            this._lbSipPassword.Location = new System.Drawing.Point(3, 84);
            this._lbSipPassword.Name = "_lbSipPassword";
            this._lbSipPassword.Size = new System.Drawing.Size(58, 13);
            this._lbSipPassword.TabIndex = 1;
            this._lbSipPassword.Text = "_PASSW_";
            // 
            // _lbServerIP
            // 
            this._lbServerIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbServerIP.AutoSize = true;
            this._lbServerIP.Location = new System.Drawing.Point(3, 6);
            this._lbServerIP.Name = "_lbServerIP";
            this._lbServerIP.Size = new System.Drawing.Size(17, 13);
            this._lbServerIP.TabIndex = 1;
            this._lbServerIP.Text = "IP";
            // 
            // _lbSipUsuario
            // 
            this._lbSipUsuario.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbSipUsuario.AutoSize = true;
            this._lbSipUsuario.Location = new System.Drawing.Point(3, 58);
            this._lbSipUsuario.Name = "_lbSipUsuario";
            this._lbSipUsuario.Size = new System.Drawing.Size(68, 13);
            this._lbSipUsuario.TabIndex = 0;
            this._lbSipUsuario.Text = "_USUARIO_";
            // 
            // _lbPuertoSip
            // 
            this._lbPuertoSip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbPuertoSip.AutoSize = true;
            this._lbPuertoSip.Location = new System.Drawing.Point(3, 32);
            this._lbPuertoSip.Name = "_lbPuertoSip";
            this._lbPuertoSip.Size = new System.Drawing.Size(49, 13);
            this._lbPuertoSip.TabIndex = 4;
            this._lbPuertoSip.Text = "_PORT_";
            // 
            // _lbRangoPuertosAudioSip
            // 
            this._lbRangoPuertosAudioSip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbRangoPuertosAudioSip.AutoSize = true;
            this._lbRangoPuertosAudioSip.Location = new System.Drawing.Point(3, 111);
            this._lbRangoPuertosAudioSip.Name = "_lbRangoPuertosAudioSip";
            this._lbRangoPuertosAudioSip.Size = new System.Drawing.Size(101, 13);
            this._lbRangoPuertosAudioSip.TabIndex = 10;
            this._lbRangoPuertosAudioSip.Text = "_PUERTO AUDIO_";
            // 
            // _txSipServerPort
            // 
            this._txSipServerPort.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._txSipServerPort.HidePromptOnLeave = true;
            this._txSipServerPort.Location = new System.Drawing.Point(305, 29);
            this._txSipServerPort.Mask = "99999";
            this._txSipServerPort.Name = "_txSipServerPort";
            this._txSipServerPort.PromptChar = ' ';
            this._txSipServerPort.Size = new System.Drawing.Size(55, 20);
            this._txSipServerPort.TabIndex = 1;
            this._txSipServerPort.ValidatingType = typeof(int);
            this._txSipServerPort.TextChanged += new System.EventHandler(this.Control_Changed);
            this._txSipServerPort.Validating += new System.ComponentModel.CancelEventHandler(this.MaskedTextBox_Port_Validating);
            // 
            // _txSipUsuario
            // 
            this._txSipUsuario.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._txSipUsuario.Location = new System.Drawing.Point(215, 55);
            this._txSipUsuario.MaxLength = 63;
            this._txSipUsuario.Name = "_txSipUsuario";
            this._txSipUsuario.Size = new System.Drawing.Size(145, 20);
            this._txSipUsuario.TabIndex = 2;
            this._txSipUsuario.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // _txSipPassword
            // 
            this._txSipPassword.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._txSipPassword.Location = new System.Drawing.Point(215, 81);
            this._txSipPassword.MaxLength = 63;
            this._txSipPassword.Name = "_txSipPassword";
            this._txSipPassword.PasswordChar = '*';
            this._txSipPassword.Size = new System.Drawing.Size(145, 20);
            this._txSipPassword.TabIndex = 3;
            this._txSipPassword.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // _ipaddrIP
            // 
            this._ipaddrIP.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ipaddrIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipaddrIP.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipaddrIP.IPAddress")));
            this._ipaddrIP.Location = new System.Drawing.Point(260, 3);
            this._ipaddrIP.Name = "_ipaddrIP";
            this._ipaddrIP.Size = new System.Drawing.Size(100, 20);
            this._ipaddrIP.TabIndex = 0;
            this._ipaddrIP.Text = "0.0.0.0";
            this._ipaddrIP.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.Controls.Add(this._lbEstadoSipActual, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._chkSipActivado, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._lbIconoLlamando, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._lbEstadoSipCaption, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(380, 29);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _lbEstadoSipActual
            // 
            this._lbEstadoSipActual.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbEstadoSipActual.AutoSize = true;
            this._lbEstadoSipActual.Location = new System.Drawing.Point(286, 8);
            this._lbEstadoSipActual.Name = "_lbEstadoSipActual";
            this._lbEstadoSipActual.Size = new System.Drawing.Size(83, 13);
            this._lbEstadoSipActual.TabIndex = 6;
            this._lbEstadoSipActual.Text = "DESACTIVADO";
            // 
            // _chkSipActivado
            // 
            this._chkSipActivado.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._chkSipActivado.AutoSize = true;
            this._chkSipActivado.Location = new System.Drawing.Point(3, 6);
            this._chkSipActivado.Name = "_chkSipActivado";
            this._chkSipActivado.Size = new System.Drawing.Size(92, 17);
            this._chkSipActivado.TabIndex = 0;
            this._chkSipActivado.Text = "_ACTIVADO_";
            this._chkSipActivado.UseVisualStyleBackColor = true;
            this._chkSipActivado.CheckedChanged += new System.EventHandler(this.Control_Changed);
            // 
            // _lbIconoLlamando
            // 
            this._lbIconoLlamando.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lbIconoLlamando.AutoSize = true;
            this._lbIconoLlamando.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbIconoLlamando.Location = new System.Drawing.Point(377, 6);
            this._lbIconoLlamando.Name = "_lbIconoLlamando";
            this._lbIconoLlamando.Size = new System.Drawing.Size(0, 17);
            this._lbIconoLlamando.TabIndex = 7;
            // 
            // _lbEstadoSipCaption
            // 
            this._lbEstadoSipCaption.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lbEstadoSipCaption.AutoSize = true;
            this._lbEstadoSipCaption.Location = new System.Drawing.Point(172, 8);
            this._lbEstadoSipCaption.Name = "_lbEstadoSipCaption";
            this._lbEstadoSipCaption.Size = new System.Drawing.Size(108, 13);
            this._lbEstadoSipCaption.TabIndex = 5;
            this._lbEstadoSipCaption.Text = "_ESTADO ACTUAL_";
            // 
            // SipPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel10);
            this.Name = "SipPage";
            this.Size = new System.Drawing.Size(384, 450);
            this.tableLayoutPanel10.ResumeLayout(false);
            this._gboxRelesSip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._relesGridView)).EndInit();
            this._gboxSipOpciones.ResumeLayout(false);
            this._gboxSipOpciones.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudVolumenSip)).EndInit();
            this._gboxServidor.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.GroupBox _gboxRelesSip;
        private System.Windows.Forms.GroupBox _gboxSipOpciones;
        private System.Windows.Forms.Label _lbVolumenSip;
        private System.Windows.Forms.NumericUpDown _nudVolumenSip;
        private System.Windows.Forms.GroupBox _gboxServidor;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.MaskedTextBox _txPuertoAudioFin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox _txPuertoAudioInicio;
        private System.Windows.Forms.Label _lbSipPassword;
        private System.Windows.Forms.Label _lbServerIP;
        private System.Windows.Forms.Label _lbSipUsuario;
        private System.Windows.Forms.Label _lbPuertoSip;
        private System.Windows.Forms.Label _lbRangoPuertosAudioSip;
        private System.Windows.Forms.MaskedTextBox _txSipServerPort;
        private System.Windows.Forms.TextBox _txSipUsuario;
        private System.Windows.Forms.TextBox _txSipPassword;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _lbEstadoSipActual;
        private System.Windows.Forms.CheckBox _chkSipActivado;
        private System.Windows.Forms.Label _lbIconoLlamando;
        private System.Windows.Forms.Label _lbEstadoSipCaption;
        private DorteVik.IPAddressControl _ipaddrIP;
        private AoComponents.UI.ReadonlyGridView _relesGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colPosicionReleVoip;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNombreReleVoip;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colActivacionVoip;
    }
}
