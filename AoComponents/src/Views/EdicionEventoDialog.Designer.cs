namespace AoComponents.Views
{
    partial class EdicionEventoDialog
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ttip = new System.Windows.Forms.ToolTip(this.components);
            this._lbValorVolumen = new System.Windows.Forms.Label();
            this._chkVolumenGeneral = new System.Windows.Forms.CheckBox();
            this._gboxVolumenGeneral = new System.Windows.Forms.GroupBox();
            this._volumenGeneral = new DorteVik.AoVolumenControl();
            this._btInsertarQuitarDispositivos = new System.Windows.Forms.Button();
            this._gboxDispositivos = new System.Windows.Forms.GroupBox();
            this._configurador = new AoComponents.UI.AoConfiguradorDispositivos();
            this._tabDispositivos = new System.Windows.Forms.TabPage();
            this._cboxCalidad = new System.Windows.Forms.ComboBox();
            this._lbCalidad = new System.Windows.Forms.Label();
            this._panelArchivoLocal = new System.Windows.Forms.Panel();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._tabAudio = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this._opFuenteNada = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this._opFuenteEmisor = new System.Windows.Forms.RadioButton();
            this._gboxFuenteEmisor = new System.Windows.Forms.GroupBox();
            this._buttonDisplayEmisor = new DorteVik.ButtonWithDisplay();
            this._optionGroupArchivoAudio = new System.Windows.Forms.Panel();
            this._opFuenteArchivo = new System.Windows.Forms.RadioButton();
            this._gboxFuenteArchivo = new System.Windows.Forms.GroupBox();
            this._archivoAudioEventoTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this._buttonDisplayArchivoRemoto = new DorteVik.ButtonWithDisplay();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._tabGeneral = new System.Windows.Forms.TabPage();
            this._gboxConfiguracion = new System.Windows.Forms.GroupBox();
            this._opNivel = new System.Windows.Forms.RadioButton();
            this._opPulso = new System.Windows.Forms.RadioButton();
            this._gboxConfigNivel = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._tpickDuracion = new Extended.TimePickerEx();
            this._opDuracionAudio = new System.Windows.Forms.RadioButton();
            this._opDuracionTiempo = new System.Windows.Forms.RadioButton();
            this._gboxSensor = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._cbSensor = new System.Windows.Forms.ComboBox();
            this._btSeleccionarDispositivo = new System.Windows.Forms.Button();
            this._txDispSensor = new System.Windows.Forms.TextBox();
            this._txNombre = new System.Windows.Forms.TextBox();
            this._lbNombre = new System.Windows.Forms.Label();
            this._btCancelar = new System.Windows.Forms.Button();
            this._btAceptar = new System.Windows.Forms.Button();
            this._optionGroupProvider = new DorteVik.RadioButtonGroupProvider();
            this._gboxVolumenGeneral.SuspendLayout();
            this._gboxDispositivos.SuspendLayout();
            this._tabDispositivos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._tabAudio.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this._gboxFuenteEmisor.SuspendLayout();
            this._optionGroupArchivoAudio.SuspendLayout();
            this._gboxFuenteArchivo.SuspendLayout();
            this._archivoAudioEventoTableLayout.SuspendLayout();
            this._tabControl.SuspendLayout();
            this._tabGeneral.SuspendLayout();
            this._gboxConfiguracion.SuspendLayout();
            this._gboxConfigNivel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this._gboxSensor.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbValorVolumen
            // 
            this._lbValorVolumen.AutoSize = true;
            this._lbValorVolumen.Location = new System.Drawing.Point(414, 35);
            this._lbValorVolumen.Name = "_lbValorVolumen";
            this._lbValorVolumen.Size = new System.Drawing.Size(36, 13);
            this._lbValorVolumen.TabIndex = 2;
            this._lbValorVolumen.Text = "100 %";
            // 
            // _chkVolumenGeneral
            // 
            this._chkVolumenGeneral.AutoSize = true;
            this._chkVolumenGeneral.Location = new System.Drawing.Point(7, 35);
            this._chkVolumenGeneral.Name = "_chkVolumenGeneral";
            this._chkVolumenGeneral.Size = new System.Drawing.Size(210, 17);
            this._chkVolumenGeneral.TabIndex = 1;
            this._chkVolumenGeneral.Text = "_HABILITAR_VOLUMEN_GENERAL_";
            this._chkVolumenGeneral.UseVisualStyleBackColor = true;
            this._chkVolumenGeneral.CheckedChanged += new System.EventHandler(this._chkVolumenGeneral_CheckedChanged);
            // 
            // _gboxVolumenGeneral
            // 
            this._gboxVolumenGeneral.Controls.Add(this._lbValorVolumen);
            this._gboxVolumenGeneral.Controls.Add(this._chkVolumenGeneral);
            this._gboxVolumenGeneral.Controls.Add(this._volumenGeneral);
            this._gboxVolumenGeneral.Location = new System.Drawing.Point(8, 348);
            this._gboxVolumenGeneral.Name = "_gboxVolumenGeneral";
            this._gboxVolumenGeneral.Size = new System.Drawing.Size(465, 83);
            this._gboxVolumenGeneral.TabIndex = 23;
            this._gboxVolumenGeneral.TabStop = false;
            this._gboxVolumenGeneral.Text = "_VOLUMEN_ESPECIAL_";
            // 
            // _volumenGeneral
            // 
            this._volumenGeneral.AlturaBarra = 10;
            this._volumenGeneral.Border = System.Windows.Forms.BorderStyle.None;
            this._volumenGeneral.ColorEtiquetaValor = System.Drawing.SystemColors.Info;
            this._volumenGeneral.ColorFondoBarra = System.Drawing.Color.LimeGreen;
            this._volumenGeneral.ColorFrenteBarra = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._volumenGeneral.EtiquetaIzquierdaArriba = false;
            this._volumenGeneral.Incremento = 1;
            this._volumenGeneral.Invertido = false;
            this._volumenGeneral.Location = new System.Drawing.Point(239, 19);
            this._volumenGeneral.MinimumSize = new System.Drawing.Size(80, 50);
            this._volumenGeneral.MostrarValorAlDeslizar = false;
            this._volumenGeneral.Name = "_volumenGeneral";
            this._volumenGeneral.Size = new System.Drawing.Size(168, 50);
            this._volumenGeneral.TabIndex = 0;
            this._volumenGeneral.Valor = 0;
            this._volumenGeneral.ValorMaximo = 100;
            this._volumenGeneral.ValorMinimo = 0;
            this._volumenGeneral.Vertical = false;
            // 
            // _btInsertarQuitarDispositivos
            // 
            this._btInsertarQuitarDispositivos.Location = new System.Drawing.Point(6, 306);
            this._btInsertarQuitarDispositivos.Name = "_btInsertarQuitarDispositivos";
            this._btInsertarQuitarDispositivos.Size = new System.Drawing.Size(201, 23);
            this._btInsertarQuitarDispositivos.TabIndex = 6;
            this._btInsertarQuitarDispositivos.Text = "_AÑADIR_";
            this._btInsertarQuitarDispositivos.UseVisualStyleBackColor = true;
            this._btInsertarQuitarDispositivos.Click += new System.EventHandler(this._btInsertarQuitarDispositivos_Click);
            // 
            // _gboxDispositivos
            // 
            this._gboxDispositivos.Controls.Add(this._configurador);
            this._gboxDispositivos.Controls.Add(this._btInsertarQuitarDispositivos);
            this._gboxDispositivos.Location = new System.Drawing.Point(9, 7);
            this._gboxDispositivos.Name = "_gboxDispositivos";
            this._gboxDispositivos.Size = new System.Drawing.Size(464, 335);
            this._gboxDispositivos.TabIndex = 24;
            this._gboxDispositivos.TabStop = false;
            this._gboxDispositivos.Text = "groupBox1";
            // 
            // _configurador
            // 
            this._configurador.Location = new System.Drawing.Point(6, 20);
            this._configurador.Name = "_configurador";
            this._configurador.ReproducirAudioCheckBoxEnabled = true;
            this._configurador.Size = new System.Drawing.Size(443, 280);
            this._configurador.TabIndex = 7;
            this._configurador.DispositivosStateChanged += new System.EventHandler(this._configurador_DispositivosStateChanged);
            // 
            // _tabDispositivos
            // 
            this._tabDispositivos.Controls.Add(this._gboxDispositivos);
            this._tabDispositivos.Controls.Add(this._gboxVolumenGeneral);
            this._tabDispositivos.Location = new System.Drawing.Point(4, 22);
            this._tabDispositivos.Name = "_tabDispositivos";
            this._tabDispositivos.Padding = new System.Windows.Forms.Padding(3);
            this._tabDispositivos.Size = new System.Drawing.Size(487, 441);
            this._tabDispositivos.TabIndex = 1;
            this._tabDispositivos.Text = "_DISPOSITIVOS_";
            this._tabDispositivos.UseVisualStyleBackColor = true;
            // 
            // _cboxCalidad
            // 
            this._cboxCalidad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxCalidad.FormattingEnabled = true;
            this._cboxCalidad.Location = new System.Drawing.Point(102, 195);
            this._cboxCalidad.Margin = new System.Windows.Forms.Padding(18, 5, 3, 3);
            this._cboxCalidad.Name = "_cboxCalidad";
            this._cboxCalidad.Size = new System.Drawing.Size(130, 21);
            this._cboxCalidad.TabIndex = 28;
            this._cboxCalidad.SelectedIndexChanged += new System.EventHandler(this._cboxCalidad_SelectedIndexChanged);
            // 
            // _lbCalidad
            // 
            this._lbCalidad.AutoSize = true;
            this._lbCalidad.Location = new System.Drawing.Point(16, 198);
            this._lbCalidad.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this._lbCalidad.Name = "_lbCalidad";
            this._lbCalidad.Size = new System.Drawing.Size(65, 13);
            this._lbCalidad.TabIndex = 27;
            this._lbCalidad.Text = "_CALIDAD_";
            // 
            // _panelArchivoLocal
            // 
            this._panelArchivoLocal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._archivoAudioEventoTableLayout.SetColumnSpan(this._panelArchivoLocal, 2);
            this._panelArchivoLocal.Location = new System.Drawing.Point(16, 10);
            this._panelArchivoLocal.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this._panelArchivoLocal.Name = "_panelArchivoLocal";
            this._panelArchivoLocal.Size = new System.Drawing.Size(449, 130);
            this._panelArchivoLocal.TabIndex = 26;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _tabAudio
            // 
            this._tabAudio.Controls.Add(this.tableLayoutPanel4);
            this._tabAudio.Location = new System.Drawing.Point(4, 22);
            this._tabAudio.Name = "_tabAudio";
            this._tabAudio.Size = new System.Drawing.Size(487, 441);
            this._tabAudio.TabIndex = 2;
            this._tabAudio.Text = "_AUDIO_";
            this._tabAudio.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this._opFuenteNada, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this._optionGroupArchivoAudio, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(487, 373);
            this.tableLayoutPanel4.TabIndex = 7;
            // 
            // _opFuenteNada
            // 
            this._opFuenteNada.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._opFuenteNada.AutoSize = true;
            this._opFuenteNada.Location = new System.Drawing.Point(3, 3);
            this._opFuenteNada.Margin = new System.Windows.Forms.Padding(3, 3, 3, 12);
            this._opFuenteNada.Name = "_opFuenteNada";
            this._optionGroupProvider.SetOptionGroupName(this._opFuenteNada, "audio");
            this._opFuenteNada.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this._opFuenteNada.Size = new System.Drawing.Size(481, 17);
            this._opFuenteNada.TabIndex = 4;
            this._opFuenteNada.Text = "_NO_USAR_AUDIO_";
            this._opFuenteNada.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._opFuenteEmisor);
            this.panel1.Controls.Add(this._gboxFuenteEmisor);
            this.panel1.Location = new System.Drawing.Point(3, 295);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(465, 55);
            this.panel1.TabIndex = 5;
            // 
            // _opFuenteEmisor
            // 
            this._opFuenteEmisor.AutoSize = true;
            this._opFuenteEmisor.Checked = true;
            this._opFuenteEmisor.Location = new System.Drawing.Point(15, 0);
            this._opFuenteEmisor.Name = "_opFuenteEmisor";
            this._optionGroupProvider.SetOptionGroupName(this._opFuenteEmisor, "audio");
            this._opFuenteEmisor.Size = new System.Drawing.Size(119, 17);
            this._opFuenteEmisor.TabIndex = 1;
            this._opFuenteEmisor.TabStop = true;
            this._opFuenteEmisor.Text = "_AUDIO_EMISOR_";
            this._opFuenteEmisor.UseVisualStyleBackColor = true;
            this._opFuenteEmisor.CheckedChanged += new System.EventHandler(this._opFuenteEmisor_CheckedChanged);
            // 
            // _gboxFuenteEmisor
            // 
            this._gboxFuenteEmisor.Controls.Add(this._buttonDisplayEmisor);
            this._gboxFuenteEmisor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gboxFuenteEmisor.Location = new System.Drawing.Point(0, 0);
            this._gboxFuenteEmisor.Name = "_gboxFuenteEmisor";
            this._gboxFuenteEmisor.Size = new System.Drawing.Size(465, 55);
            this._gboxFuenteEmisor.TabIndex = 0;
            this._gboxFuenteEmisor.TabStop = false;
            // 
            // _buttonDisplayEmisor
            // 
            this._buttonDisplayEmisor.ButtonText = "_SEL_";
            this._buttonDisplayEmisor.HintText = null;
            this._buttonDisplayEmisor.Location = new System.Drawing.Point(16, 16);
            this._buttonDisplayEmisor.Name = "_buttonDisplayEmisor";
            this._buttonDisplayEmisor.Size = new System.Drawing.Size(449, 38);
            this._buttonDisplayEmisor.TabIndex = 0;
            this._buttonDisplayEmisor.ButtonClick += new System.EventHandler(this._btSeleccionEmisor_Click);
            // 
            // _optionGroupArchivoAudio
            // 
            this._optionGroupArchivoAudio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._optionGroupArchivoAudio.AutoSize = true;
            this._optionGroupArchivoAudio.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._optionGroupArchivoAudio.BackColor = System.Drawing.Color.Transparent;
            this._optionGroupArchivoAudio.Controls.Add(this._opFuenteArchivo);
            this._optionGroupArchivoAudio.Controls.Add(this._gboxFuenteArchivo);
            this._optionGroupArchivoAudio.Location = new System.Drawing.Point(3, 35);
            this._optionGroupArchivoAudio.Margin = new System.Windows.Forms.Padding(3, 3, 3, 12);
            this._optionGroupArchivoAudio.Name = "_optionGroupArchivoAudio";
            this._optionGroupArchivoAudio.Size = new System.Drawing.Size(481, 245);
            this._optionGroupArchivoAudio.TabIndex = 6;
            // 
            // _opFuenteArchivo
            // 
            this._opFuenteArchivo.AutoSize = true;
            this._opFuenteArchivo.Location = new System.Drawing.Point(15, 0);
            this._opFuenteArchivo.Name = "_opFuenteArchivo";
            this._optionGroupProvider.SetOptionGroupName(this._opFuenteArchivo, "audio");
            this._opFuenteArchivo.Size = new System.Drawing.Size(125, 17);
            this._opFuenteArchivo.TabIndex = 3;
            this._opFuenteArchivo.Text = "_AUDIO_ARCHIVO_";
            this._opFuenteArchivo.UseVisualStyleBackColor = true;
            this._opFuenteArchivo.CheckedChanged += new System.EventHandler(this._opFuenteArchivo_CheckedChanged);
            // 
            // _gboxFuenteArchivo
            // 
            this._gboxFuenteArchivo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxFuenteArchivo.AutoSize = true;
            this._gboxFuenteArchivo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._gboxFuenteArchivo.BackColor = System.Drawing.Color.Transparent;
            this._gboxFuenteArchivo.Controls.Add(this._archivoAudioEventoTableLayout);
            this._gboxFuenteArchivo.Location = new System.Drawing.Point(0, 0);
            this._gboxFuenteArchivo.Margin = new System.Windows.Forms.Padding(0);
            this._gboxFuenteArchivo.Name = "_gboxFuenteArchivo";
            this._gboxFuenteArchivo.Padding = new System.Windows.Forms.Padding(0);
            this._gboxFuenteArchivo.Size = new System.Drawing.Size(481, 245);
            this._gboxFuenteArchivo.TabIndex = 2;
            this._gboxFuenteArchivo.TabStop = false;
            // 
            // _archivoAudioEventoTableLayout
            // 
            this._archivoAudioEventoTableLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._archivoAudioEventoTableLayout.AutoSize = true;
            this._archivoAudioEventoTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._archivoAudioEventoTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._archivoAudioEventoTableLayout.ColumnCount = 2;
            this._archivoAudioEventoTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._archivoAudioEventoTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._archivoAudioEventoTableLayout.Controls.Add(this._lbCalidad, 0, 2);
            this._archivoAudioEventoTableLayout.Controls.Add(this._panelArchivoLocal, 0, 0);
            this._archivoAudioEventoTableLayout.Controls.Add(this._cboxCalidad, 1, 2);
            this._archivoAudioEventoTableLayout.Controls.Add(this._buttonDisplayArchivoRemoto, 0, 1);
            this._archivoAudioEventoTableLayout.Location = new System.Drawing.Point(0, 13);
            this._archivoAudioEventoTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._archivoAudioEventoTableLayout.Name = "_archivoAudioEventoTableLayout";
            this._archivoAudioEventoTableLayout.Padding = new System.Windows.Forms.Padding(13, 0, 13, 0);
            this._archivoAudioEventoTableLayout.RowCount = 3;
            this._archivoAudioEventoTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._archivoAudioEventoTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._archivoAudioEventoTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._archivoAudioEventoTableLayout.Size = new System.Drawing.Size(481, 219);
            this._archivoAudioEventoTableLayout.TabIndex = 29;
            // 
            // _buttonDisplayArchivoRemoto
            // 
            this._buttonDisplayArchivoRemoto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonDisplayArchivoRemoto.ButtonText = "_SEL_";
            this._archivoAudioEventoTableLayout.SetColumnSpan(this._buttonDisplayArchivoRemoto, 2);
            this._buttonDisplayArchivoRemoto.HintText = null;
            this._buttonDisplayArchivoRemoto.Location = new System.Drawing.Point(16, 153);
            this._buttonDisplayArchivoRemoto.Margin = new System.Windows.Forms.Padding(3, 10, 3, 5);
            this._buttonDisplayArchivoRemoto.Name = "_buttonDisplayArchivoRemoto";
            this._buttonDisplayArchivoRemoto.Size = new System.Drawing.Size(449, 32);
            this._buttonDisplayArchivoRemoto.TabIndex = 29;
            this._buttonDisplayArchivoRemoto.ButtonClick += new System.EventHandler(this._btSelectRemoteFile_Click);
            // 
            // _tabControl
            // 
            this._tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._tabControl.Controls.Add(this._tabGeneral);
            this._tabControl.Controls.Add(this._tabAudio);
            this._tabControl.Controls.Add(this._tabDispositivos);
            this._tabControl.Location = new System.Drawing.Point(1, 5);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(495, 467);
            this._tabControl.TabIndex = 5;
            // 
            // _tabGeneral
            // 
            this._tabGeneral.Controls.Add(this._gboxConfiguracion);
            this._tabGeneral.Controls.Add(this._gboxSensor);
            this._tabGeneral.Controls.Add(this._txNombre);
            this._tabGeneral.Controls.Add(this._lbNombre);
            this._tabGeneral.Location = new System.Drawing.Point(4, 22);
            this._tabGeneral.Name = "_tabGeneral";
            this._tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this._tabGeneral.Size = new System.Drawing.Size(487, 441);
            this._tabGeneral.TabIndex = 0;
            this._tabGeneral.Text = "_CONFIGURACION_";
            this._tabGeneral.UseVisualStyleBackColor = true;
            // 
            // _gboxConfiguracion
            // 
            this._gboxConfiguracion.Controls.Add(this._opNivel);
            this._gboxConfiguracion.Controls.Add(this._opPulso);
            this._gboxConfiguracion.Controls.Add(this._gboxConfigNivel);
            this._gboxConfiguracion.Location = new System.Drawing.Point(19, 136);
            this._gboxConfiguracion.Name = "_gboxConfiguracion";
            this._gboxConfiguracion.Size = new System.Drawing.Size(457, 186);
            this._gboxConfiguracion.TabIndex = 3;
            this._gboxConfiguracion.TabStop = false;
            this._gboxConfiguracion.Text = "_CONFIGURACION_";
            // 
            // _opNivel
            // 
            this._opNivel.AutoSize = true;
            this._opNivel.Location = new System.Drawing.Point(22, 28);
            this._opNivel.Name = "_opNivel";
            this._opNivel.Size = new System.Drawing.Size(68, 17);
            this._opNivel.TabIndex = 0;
            this._opNivel.TabStop = true;
            this._opNivel.Text = "_NIVEL_";
            this._opNivel.UseVisualStyleBackColor = true;
            this._opNivel.CheckedChanged += new System.EventHandler(this._opNivel_CheckedChanged);
            // 
            // _opPulso
            // 
            this._opPulso.AutoSize = true;
            this._opPulso.BackColor = System.Drawing.SystemColors.Control;
            this._opPulso.Location = new System.Drawing.Point(22, 62);
            this._opPulso.Name = "_opPulso";
            this._opPulso.Size = new System.Drawing.Size(73, 17);
            this._opPulso.TabIndex = 1;
            this._opPulso.TabStop = true;
            this._opPulso.Text = "_PULSO_";
            this._opPulso.UseVisualStyleBackColor = true;
            this._opPulso.CheckedChanged += new System.EventHandler(this._opNivel_CheckedChanged);
            // 
            // _gboxConfigNivel
            // 
            this._gboxConfigNivel.Controls.Add(this.tableLayoutPanel2);
            this._gboxConfigNivel.Location = new System.Drawing.Point(12, 62);
            this._gboxConfigNivel.Name = "_gboxConfigNivel";
            this._gboxConfigNivel.Size = new System.Drawing.Size(439, 102);
            this._gboxConfigNivel.TabIndex = 2;
            this._gboxConfigNivel.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this._tpickDuracion, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this._opDuracionAudio, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._opDuracionTiempo, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(27, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(409, 76);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // _tpickDuracion
            // 
            this._tpickDuracion.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._tpickDuracion.Hora = 0;
            this._tpickDuracion.Location = new System.Drawing.Point(246, 42);
            this._tpickDuracion.Minuto = 0;
            this._tpickDuracion.Name = "_tpickDuracion";
            this._tpickDuracion.Segundo = 0;
            this._tpickDuracion.Size = new System.Drawing.Size(160, 30);
            this._tpickDuracion.TabIndex = 4;
            this._tpickDuracion.Value = System.TimeSpan.Parse("00:00:00");
            // 
            // _opDuracionAudio
            // 
            this._opDuracionAudio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._opDuracionAudio.AutoSize = true;
            this._opDuracionAudio.Location = new System.Drawing.Point(3, 10);
            this._opDuracionAudio.Name = "_opDuracionAudio";
            this._opDuracionAudio.Size = new System.Drawing.Size(131, 17);
            this._opDuracionAudio.TabIndex = 2;
            this._opDuracionAudio.TabStop = true;
            this._opDuracionAudio.Text = "_DURACION_PISTA_";
            this._opDuracionAudio.UseVisualStyleBackColor = true;
            this._opDuracionAudio.CheckedChanged += new System.EventHandler(this._opDuracionAudio_CheckedChanged);
            // 
            // _opDuracionTiempo
            // 
            this._opDuracionTiempo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._opDuracionTiempo.AutoSize = true;
            this._opDuracionTiempo.Location = new System.Drawing.Point(3, 48);
            this._opDuracionTiempo.Name = "_opDuracionTiempo";
            this._opDuracionTiempo.Size = new System.Drawing.Size(141, 17);
            this._opDuracionTiempo.TabIndex = 3;
            this._opDuracionTiempo.TabStop = true;
            this._opDuracionTiempo.Text = "_DURACION_TIEMPO_";
            this._opDuracionTiempo.UseVisualStyleBackColor = true;
            this._opDuracionTiempo.CheckedChanged += new System.EventHandler(this._opDuracionAudio_CheckedChanged);
            // 
            // _gboxSensor
            // 
            this._gboxSensor.Controls.Add(this.tableLayoutPanel1);
            this._gboxSensor.Location = new System.Drawing.Point(19, 60);
            this._gboxSensor.Name = "_gboxSensor";
            this._gboxSensor.Size = new System.Drawing.Size(457, 57);
            this._gboxSensor.TabIndex = 2;
            this._gboxSensor.TabStop = false;
            this._gboxSensor.Text = "_SENSOR_";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._cbSensor, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._btSeleccionarDispositivo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._txDispSensor, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(451, 38);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // _cbSensor
            // 
            this._cbSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSensor.FormattingEnabled = true;
            this._cbSensor.Items.AddRange(new object[] {
            "_SENSOR_1_",
            "_SENSOR_2_",
            "_SENSOR_3_",
            "_SENSOR_4_"});
            this._cbSensor.Location = new System.Drawing.Point(335, 8);
            this._cbSensor.Name = "_cbSensor";
            this._cbSensor.Size = new System.Drawing.Size(113, 21);
            this._cbSensor.TabIndex = 2;
            this._cbSensor.SelectedIndexChanged += new System.EventHandler(this._cbSensor_SelectedIndexChanged);
            // 
            // _btSeleccionarDispositivo
            // 
            this._btSeleccionarDispositivo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._btSeleccionarDispositivo.Location = new System.Drawing.Point(3, 7);
            this._btSeleccionarDispositivo.Name = "_btSeleccionarDispositivo";
            this._btSeleccionarDispositivo.Size = new System.Drawing.Size(75, 23);
            this._btSeleccionarDispositivo.TabIndex = 3;
            this._btSeleccionarDispositivo.Text = "_SEL_";
            this._btSeleccionarDispositivo.UseVisualStyleBackColor = true;
            this._btSeleccionarDispositivo.Click += new System.EventHandler(this._btSeleccionarDispositivo_Click);
            // 
            // _txDispSensor
            // 
            this._txDispSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txDispSensor.CausesValidation = false;
            this._txDispSensor.Cursor = System.Windows.Forms.Cursors.Default;
            this._txDispSensor.Location = new System.Drawing.Point(84, 9);
            this._txDispSensor.Name = "_txDispSensor";
            this._txDispSensor.ReadOnly = true;
            this._txDispSensor.Size = new System.Drawing.Size(245, 20);
            this._txDispSensor.TabIndex = 1;
            this._txDispSensor.Text = "_NINGUNO_";
            this._txDispSensor.MouseDown += new System.Windows.Forms.MouseEventHandler(this._txDispSensor_MouseDown);
            // 
            // _txNombre
            // 
            this._txNombre.Location = new System.Drawing.Point(19, 29);
            this._txNombre.Name = "_txNombre";
            this._txNombre.Size = new System.Drawing.Size(264, 20);
            this._txNombre.TabIndex = 1;
            this._txNombre.TextChanged += new System.EventHandler(this._txNombre_TextChanged);
            // 
            // _lbNombre
            // 
            this._lbNombre.AutoSize = true;
            this._lbNombre.Location = new System.Drawing.Point(16, 13);
            this._lbNombre.Name = "_lbNombre";
            this._lbNombre.Size = new System.Drawing.Size(66, 13);
            this._lbNombre.TabIndex = 0;
            this._lbNombre.Text = "_NOMBRE_";
            // 
            // _btCancelar
            // 
            this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCancelar.Location = new System.Drawing.Point(403, 478);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 4;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;
            this._btCancelar.Click += new System.EventHandler(this._btCancelar_Click);
            // 
            // _btAceptar
            // 
            this._btAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btAceptar.Location = new System.Drawing.Point(309, 478);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new System.Drawing.Size(75, 23);
            this._btAceptar.TabIndex = 3;
            this._btAceptar.Text = "_ACEPTAR_";
            this._btAceptar.UseVisualStyleBackColor = true;
            this._btAceptar.Click += new System.EventHandler(this._btAceptar_Click);
            // 
            // EdicionEventoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 507);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this._btCancelar);
            this.Controls.Add(this._btAceptar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(512, 546);
            this.Name = "EdicionEventoDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "EdicionEventDialog";
            this._gboxVolumenGeneral.ResumeLayout(false);
            this._gboxVolumenGeneral.PerformLayout();
            this._gboxDispositivos.ResumeLayout(false);
            this._tabDispositivos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._tabAudio.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this._gboxFuenteEmisor.ResumeLayout(false);
            this._optionGroupArchivoAudio.ResumeLayout(false);
            this._optionGroupArchivoAudio.PerformLayout();
            this._gboxFuenteArchivo.ResumeLayout(false);
            this._gboxFuenteArchivo.PerformLayout();
            this._archivoAudioEventoTableLayout.ResumeLayout(false);
            this._archivoAudioEventoTableLayout.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this._tabGeneral.ResumeLayout(false);
            this._tabGeneral.PerformLayout();
            this._gboxConfiguracion.ResumeLayout(false);
            this._gboxConfiguracion.PerformLayout();
            this._gboxConfigNivel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this._gboxSensor.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ToolTip _ttip;
        private System.Windows.Forms.Label _lbValorVolumen;
        private System.Windows.Forms.CheckBox _chkVolumenGeneral;
        private DorteVik.AoVolumenControl _volumenGeneral;
        private System.Windows.Forms.GroupBox _gboxVolumenGeneral;
        private System.Windows.Forms.Button _btInsertarQuitarDispositivos;
        private System.Windows.Forms.GroupBox _gboxDispositivos;
        private UI.AoConfiguradorDispositivos
            _configurador;
        private System.Windows.Forms.TabPage _tabDispositivos;
        private System.Windows.Forms.ComboBox _cboxCalidad;
        private System.Windows.Forms.Label _lbCalidad;
        private System.Windows.Forms.Panel _panelArchivoLocal;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage _tabGeneral;
        private System.Windows.Forms.GroupBox _gboxConfiguracion;
        private System.Windows.Forms.RadioButton _opNivel;
        private System.Windows.Forms.RadioButton _opPulso;
        private System.Windows.Forms.GroupBox _gboxConfigNivel;
        private Extended.TimePickerEx _tpickDuracion;
        private System.Windows.Forms.RadioButton _opDuracionTiempo;
        private System.Windows.Forms.RadioButton _opDuracionAudio;
        private System.Windows.Forms.GroupBox _gboxSensor;
        private System.Windows.Forms.Button _btSeleccionarDispositivo;
        private System.Windows.Forms.ComboBox _cbSensor;
        private System.Windows.Forms.TextBox _txDispSensor;
        private System.Windows.Forms.TextBox _txNombre;
        private System.Windows.Forms.Label _lbNombre;
        private System.Windows.Forms.TabPage _tabAudio;
        private System.Windows.Forms.RadioButton _opFuenteNada;
        private System.Windows.Forms.RadioButton _opFuenteArchivo;
        private System.Windows.Forms.GroupBox _gboxFuenteArchivo;
        private System.Windows.Forms.RadioButton _opFuenteEmisor;
        private System.Windows.Forms.GroupBox _gboxFuenteEmisor;
        private System.Windows.Forms.Button _btCancelar;
        private System.Windows.Forms.Button _btAceptar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel _archivoAudioEventoTableLayout;
        private System.Windows.Forms.Panel _optionGroupArchivoAudio;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DorteVik.RadioButtonGroupProvider _optionGroupProvider;
        private DorteVik.ButtonWithDisplay _buttonDisplayEmisor;
        private DorteVik.ButtonWithDisplay _buttonDisplayArchivoRemoto;
    }
}
