namespace AoComponents.Views
{
    partial class ConfiguradorConexionDialog
    {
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

       
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfiguradorConexionDialog));
            this._btExportar = new System.Windows.Forms.Button();
            this._btCambiarDispositivos = new System.Windows.Forms.Button();
            this._colNombre = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._lbDispositivos = new System.Windows.Forms.Label();
            this._chkConfigurarEsteServidor = new System.Windows.Forms.CheckBox();
            this._listaDispositivos = new System.Windows.Forms.ListView();
            this._gboxDispositivos = new System.Windows.Forms.GroupBox();
            this._errores = new System.Windows.Forms.ErrorProvider();
            this._btAceptar = new System.Windows.Forms.Button();
            this._btCancelar = new System.Windows.Forms.Button();
            this._nudTTL = new System.Windows.Forms.NumericUpDown();
            this._chkDefaultTtl = new System.Windows.Forms.CheckBox();
            this._lbInfoTtl = new System.Windows.Forms.Label();
            this._btImportar = new System.Windows.Forms.Button();
            this._gboxTtl = new System.Windows.Forms.GroupBox();
            this._chkDefaultMulicast = new System.Windows.Forms.CheckBox();
            this._ipMulticast = new DorteVik.IPAddressControl();
            this._lbInfoMulticast = new System.Windows.Forms.Label();
            this._btAyudaPuertoAudio = new System.Windows.Forms.Button();
            this._chkDefaultPuertosAudio = new System.Windows.Forms.CheckBox();
            this._txPuertosAudio = new System.Windows.Forms.TextBox();
            this._lbInfoPuertosAudio = new System.Windows.Forms.Label();
            this._gboxPuertosAudio = new System.Windows.Forms.GroupBox();
            this._lbPuertosAlternativos = new System.Windows.Forms.Label();
            this._lbPuertoPrincipal = new System.Windows.Forms.Label();
            this._nudPuertoBase = new System.Windows.Forms.NumericUpDown();
            this._chkDefaultPuertoBase = new System.Windows.Forms.CheckBox();
            this._btAyudaPuertosCom = new System.Windows.Forms.Button();
            this._chkDefaultPuertosCom = new System.Windows.Forms.CheckBox();
            this._txPuertosCom = new System.Windows.Forms.TextBox();
            this._lbInfoPuertosCom = new System.Windows.Forms.Label();
            this._gboxMulticast = new System.Windows.Forms.GroupBox();
            this._gboxPuertosCom = new System.Windows.Forms.GroupBox();
            this._gboxDispositivos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudTTL)).BeginInit();
            this._gboxTtl.SuspendLayout();
            this._gboxPuertosAudio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPuertoBase)).BeginInit();
            this._gboxMulticast.SuspendLayout();
            this._gboxPuertosCom.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btExportar
            // 
            this._btExportar.Location = new System.Drawing.Point(193, 518);
            this._btExportar.Name = "_btExportar";
            this._btExportar.Size = new System.Drawing.Size(175, 23);
            this._btExportar.TabIndex = 18;
            this._btExportar.Text = "_EXPORTAR_";
            this._btExportar.UseVisualStyleBackColor = true;
            // 
            // _btCambiarDispositivos
            // 
            this._btCambiarDispositivos.Location = new System.Drawing.Point(51, 367);
            this._btCambiarDispositivos.Name = "_btCambiarDispositivos";
            this._btCambiarDispositivos.Size = new System.Drawing.Size(168, 23);
            this._btCambiarDispositivos.TabIndex = 8;
            this._btCambiarDispositivos.Text = "_CAMBIAR_DISPOTIVOS_";
            this._btCambiarDispositivos.UseVisualStyleBackColor = true;
            // 
            // _colNombre
            // 
            this._colNombre.Width = 181;
            // 
            // _lbDispositivos
            // 
            this._lbDispositivos.AutoSize = true;
            this._lbDispositivos.Location = new System.Drawing.Point(27, 58);
            this._lbDispositivos.Name = "_lbDispositivos";
            this._lbDispositivos.Size = new System.Drawing.Size(94, 13);
            this._lbDispositivos.TabIndex = 11;
            this._lbDispositivos.Text = "_DISPOSITIVOS_";
            // 
            // _chkConfigurarEsteServidor
            // 
            this._chkConfigurarEsteServidor.AutoSize = true;
            this._chkConfigurarEsteServidor.Checked = true;
            this._chkConfigurarEsteServidor.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkConfigurarEsteServidor.Location = new System.Drawing.Point(19, 24);
            this._chkConfigurarEsteServidor.Name = "_chkConfigurarEsteServidor";
            this._chkConfigurarEsteServidor.Size = new System.Drawing.Size(128, 17);
            this._chkConfigurarEsteServidor.TabIndex = 10;
            this._chkConfigurarEsteServidor.Text = "_ESTE_SERVIDOR_";
            this._chkConfigurarEsteServidor.UseVisualStyleBackColor = true;
            // 
            // _listaDispositivos
            // 
            this._listaDispositivos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colNombre});
            this._listaDispositivos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listaDispositivos.HideSelection = false;
            this._listaDispositivos.Location = new System.Drawing.Point(30, 74);
            this._listaDispositivos.Name = "_listaDispositivos";
            this._listaDispositivos.Size = new System.Drawing.Size(216, 287);
            this._listaDispositivos.TabIndex = 9;
            this._listaDispositivos.UseCompatibleStateImageBehavior = false;
            this._listaDispositivos.View = System.Windows.Forms.View.Details;
            // 
            // _gboxDispositivos
            // 
            this._gboxDispositivos.Controls.Add(this._lbDispositivos);
            this._gboxDispositivos.Controls.Add(this._chkConfigurarEsteServidor);
            this._gboxDispositivos.Controls.Add(this._listaDispositivos);
            this._gboxDispositivos.Controls.Add(this._btCambiarDispositivos);
            this._gboxDispositivos.Location = new System.Drawing.Point(490, 12);
            this._gboxDispositivos.Name = "_gboxDispositivos";
            this._gboxDispositivos.Size = new System.Drawing.Size(262, 404);
            this._gboxDispositivos.TabIndex = 16;
            this._gboxDispositivos.TabStop = false;
            this._gboxDispositivos.Text = "_DISPOSITIVOS_CONFIGURAR_";
            // 
            // _errores
            // 
            this._errores.ContainerControl = this;
            // 
            // _btAceptar
            // 
            this._btAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btAceptar.Location = new System.Drawing.Point(602, 518);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new System.Drawing.Size(75, 23);
            this._btAceptar.TabIndex = 15;
            this._btAceptar.Text = "_ACEPTAR_";
            this._btAceptar.UseVisualStyleBackColor = true;
            // 
            // _btCancelar
            // 
            this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCancelar.Location = new System.Drawing.Point(683, 518);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 14;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;
            // 
            // _nudTTL
            // 
            this._nudTTL.Location = new System.Drawing.Point(137, 73);
            this._nudTTL.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this._nudTTL.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudTTL.Name = "_nudTTL";
            this._nudTTL.Size = new System.Drawing.Size(77, 20);
            this._nudTTL.TabIndex = 6;
            this._nudTTL.Value = new decimal(new int[] {
            64,
            0,
            0,
            0});
            // 
            // _chkDefaultTtl
            // 
            this._chkDefaultTtl.AutoSize = true;
            this._chkDefaultTtl.Location = new System.Drawing.Point(19, 76);
            this._chkDefaultTtl.Name = "_chkDefaultTtl";
            this._chkDefaultTtl.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultTtl.TabIndex = 5;
            this._chkDefaultTtl.Text = "checkBox4";
            this._chkDefaultTtl.UseVisualStyleBackColor = true;
            // 
            // _lbInfoTtl
            // 
            this._lbInfoTtl.Location = new System.Drawing.Point(16, 26);
            this._lbInfoTtl.Name = "_lbInfoTtl";
            this._lbInfoTtl.Size = new System.Drawing.Size(430, 35);
            this._lbInfoTtl.TabIndex = 3;
            this._lbInfoTtl.Text = "label4";
            // 
            // _btImportar
            // 
            this._btImportar.Location = new System.Drawing.Point(12, 518);
            this._btImportar.Name = "_btImportar";
            this._btImportar.Size = new System.Drawing.Size(175, 23);
            this._btImportar.TabIndex = 17;
            this._btImportar.Text = "_IMPORTAR_";
            this._btImportar.UseVisualStyleBackColor = true;
            // 
            // _gboxTtl
            // 
            this._gboxTtl.Controls.Add(this._nudTTL);
            this._gboxTtl.Controls.Add(this._chkDefaultTtl);
            this._gboxTtl.Controls.Add(this._lbInfoTtl);
            this._gboxTtl.Location = new System.Drawing.Point(12, 412);
            this._gboxTtl.Name = "_gboxTtl";
            this._gboxTtl.Size = new System.Drawing.Size(452, 100);
            this._gboxTtl.TabIndex = 13;
            this._gboxTtl.TabStop = false;
            this._gboxTtl.Text = "_TTL_";
            // 
            // _chkDefaultMulicast
            // 
            this._chkDefaultMulicast.AutoSize = true;
            this._chkDefaultMulicast.Location = new System.Drawing.Point(19, 74);
            this._chkDefaultMulicast.Name = "_chkDefaultMulicast";
            this._chkDefaultMulicast.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultMulicast.TabIndex = 4;
            this._chkDefaultMulicast.Text = "checkBox3";
            this._chkDefaultMulicast.UseVisualStyleBackColor = true;
            // 
            // _ipMulticast
            // 
            this._ipMulticast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipMulticast.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipMulticast.IPAddress")));
            this._ipMulticast.Location = new System.Drawing.Point(266, 63);
            this._ipMulticast.Name = "_ipMulticast";
            this._ipMulticast.Size = new System.Drawing.Size(160, 20);
            this._ipMulticast.TabIndex = 3;
            this._ipMulticast.Text = "0.0.0.0";
            // 
            // _lbInfoMulticast
            // 
            this._lbInfoMulticast.Location = new System.Drawing.Point(16, 25);
            this._lbInfoMulticast.Name = "_lbInfoMulticast";
            this._lbInfoMulticast.Size = new System.Drawing.Size(430, 35);
            this._lbInfoMulticast.TabIndex = 2;
            this._lbInfoMulticast.Text = "label3";
            // 
            // _btAyudaPuertoAudio
            // 
            this._btAyudaPuertoAudio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btAyudaPuertoAudio.Location = new System.Drawing.Point(371, 77);
            this._btAyudaPuertoAudio.Name = "_btAyudaPuertoAudio";
            this._btAyudaPuertoAudio.Size = new System.Drawing.Size(75, 23);
            this._btAyudaPuertoAudio.TabIndex = 5;
            this._btAyudaPuertoAudio.Text = "button2";
            this._btAyudaPuertoAudio.UseVisualStyleBackColor = true;
            // 
            // _chkDefaultPuertosAudio
            // 
            this._chkDefaultPuertosAudio.AutoSize = true;
            this._chkDefaultPuertosAudio.Location = new System.Drawing.Point(19, 79);
            this._chkDefaultPuertosAudio.Name = "_chkDefaultPuertosAudio";
            this._chkDefaultPuertosAudio.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultPuertosAudio.TabIndex = 4;
            this._chkDefaultPuertosAudio.Text = "checkBox2";
            this._chkDefaultPuertosAudio.UseVisualStyleBackColor = true;
            // 
            // _txPuertosAudio
            // 
            this._txPuertosAudio.Location = new System.Drawing.Point(137, 79);
            this._txPuertosAudio.MaxLength = 128;
            this._txPuertosAudio.Name = "_txPuertosAudio";
            this._txPuertosAudio.Size = new System.Drawing.Size(228, 20);
            this._txPuertosAudio.TabIndex = 2;
            // 
            // _lbInfoPuertosAudio
            // 
            this._lbInfoPuertosAudio.Location = new System.Drawing.Point(16, 27);
            this._lbInfoPuertosAudio.Name = "_lbInfoPuertosAudio";
            this._lbInfoPuertosAudio.Size = new System.Drawing.Size(430, 35);
            this._lbInfoPuertosAudio.TabIndex = 1;
            this._lbInfoPuertosAudio.Text = "label2";
            // 
            // _gboxPuertosAudio
            // 
            this._gboxPuertosAudio.Controls.Add(this._btAyudaPuertoAudio);
            this._gboxPuertosAudio.Controls.Add(this._chkDefaultPuertosAudio);
            this._gboxPuertosAudio.Controls.Add(this._txPuertosAudio);
            this._gboxPuertosAudio.Controls.Add(this._lbInfoPuertosAudio);
            this._gboxPuertosAudio.Location = new System.Drawing.Point(12, 297);
            this._gboxPuertosAudio.Name = "_gboxPuertosAudio";
            this._gboxPuertosAudio.Size = new System.Drawing.Size(452, 105);
            this._gboxPuertosAudio.TabIndex = 11;
            this._gboxPuertosAudio.TabStop = false;
            this._gboxPuertosAudio.Text = "_PUERTOS_AUDIO_";
            // 
            // _lbPuertosAlternativos
            // 
            this._lbPuertosAlternativos.AutoSize = true;
            this._lbPuertosAlternativos.Location = new System.Drawing.Point(134, 123);
            this._lbPuertosAlternativos.Name = "_lbPuertosAlternativos";
            this._lbPuertosAlternativos.Size = new System.Drawing.Size(101, 13);
            this._lbPuertosAlternativos.TabIndex = 9;
            this._lbPuertosAlternativos.Text = "_ALTERNATIVOS_";
            // 
            // _lbPuertoPrincipal
            // 
            this._lbPuertoPrincipal.AutoSize = true;
            this._lbPuertoPrincipal.Location = new System.Drawing.Point(134, 78);
            this._lbPuertoPrincipal.Name = "_lbPuertoPrincipal";
            this._lbPuertoPrincipal.Size = new System.Drawing.Size(75, 13);
            this._lbPuertoPrincipal.TabIndex = 8;
            this._lbPuertoPrincipal.Text = "_PRINCIPAL_";
            // 
            // _nudPuertoBase
            // 
            this._nudPuertoBase.Location = new System.Drawing.Point(137, 95);
            this._nudPuertoBase.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._nudPuertoBase.Minimum = new decimal(new int[] {
            1025,
            0,
            0,
            0});
            this._nudPuertoBase.Name = "_nudPuertoBase";
            this._nudPuertoBase.Size = new System.Drawing.Size(77, 20);
            this._nudPuertoBase.TabIndex = 7;
            this._nudPuertoBase.Value = new decimal(new int[] {
            1025,
            0,
            0,
            0});
            // 
            // _chkDefaultPuertoBase
            // 
            this._chkDefaultPuertoBase.AutoSize = true;
            this._chkDefaultPuertoBase.Location = new System.Drawing.Point(19, 98);
            this._chkDefaultPuertoBase.Name = "_chkDefaultPuertoBase";
            this._chkDefaultPuertoBase.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultPuertoBase.TabIndex = 5;
            this._chkDefaultPuertoBase.Text = "checkBox1";
            this._chkDefaultPuertoBase.UseVisualStyleBackColor = true;
            // 
            // _btAyudaPuertosCom
            // 
            this._btAyudaPuertosCom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btAyudaPuertosCom.Location = new System.Drawing.Point(371, 138);
            this._btAyudaPuertosCom.Name = "_btAyudaPuertosCom";
            this._btAyudaPuertosCom.Size = new System.Drawing.Size(75, 23);
            this._btAyudaPuertosCom.TabIndex = 4;
            this._btAyudaPuertosCom.Text = "button1";
            this._btAyudaPuertosCom.UseVisualStyleBackColor = true;
            // 
            // _chkDefaultPuertosCom
            // 
            this._chkDefaultPuertosCom.AutoSize = true;
            this._chkDefaultPuertosCom.Location = new System.Drawing.Point(19, 142);
            this._chkDefaultPuertosCom.Name = "_chkDefaultPuertosCom";
            this._chkDefaultPuertosCom.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultPuertosCom.TabIndex = 3;
            this._chkDefaultPuertosCom.Text = "checkBox1";
            this._chkDefaultPuertosCom.UseVisualStyleBackColor = true;
            // 
            // _txPuertosCom
            // 
            this._txPuertosCom.Location = new System.Drawing.Point(137, 140);
            this._txPuertosCom.MaxLength = 128;
            this._txPuertosCom.Name = "_txPuertosCom";
            this._txPuertosCom.Size = new System.Drawing.Size(228, 20);
            this._txPuertosCom.TabIndex = 2;
            // 
            // _lbInfoPuertosCom
            // 
            this._lbInfoPuertosCom.Location = new System.Drawing.Point(16, 25);
            this._lbInfoPuertosCom.Name = "_lbInfoPuertosCom";
            this._lbInfoPuertosCom.Size = new System.Drawing.Size(430, 41);
            this._lbInfoPuertosCom.TabIndex = 1;
            this._lbInfoPuertosCom.Text = "label1";
            // 
            // _gboxMulticast
            // 
            this._gboxMulticast.Controls.Add(this._chkDefaultMulicast);
            this._gboxMulticast.Controls.Add(this._ipMulticast);
            this._gboxMulticast.Controls.Add(this._lbInfoMulticast);
            this._gboxMulticast.Location = new System.Drawing.Point(12, 12);
            this._gboxMulticast.Name = "_gboxMulticast";
            this._gboxMulticast.Size = new System.Drawing.Size(452, 105);
            this._gboxMulticast.TabIndex = 12;
            this._gboxMulticast.TabStop = false;
            this._gboxMulticast.Text = "_DIR_MULTICAST_";
            // 
            // _gboxPuertosCom
            // 
            this._gboxPuertosCom.Controls.Add(this._lbPuertosAlternativos);
            this._gboxPuertosCom.Controls.Add(this._lbPuertoPrincipal);
            this._gboxPuertosCom.Controls.Add(this._nudPuertoBase);
            this._gboxPuertosCom.Controls.Add(this._chkDefaultPuertoBase);
            this._gboxPuertosCom.Controls.Add(this._btAyudaPuertosCom);
            this._gboxPuertosCom.Controls.Add(this._chkDefaultPuertosCom);
            this._gboxPuertosCom.Controls.Add(this._txPuertosCom);
            this._gboxPuertosCom.Controls.Add(this._lbInfoPuertosCom);
            this._gboxPuertosCom.Location = new System.Drawing.Point(12, 123);
            this._gboxPuertosCom.Name = "_gboxPuertosCom";
            this._gboxPuertosCom.Size = new System.Drawing.Size(452, 168);
            this._gboxPuertosCom.TabIndex = 10;
            this._gboxPuertosCom.TabStop = false;
            this._gboxPuertosCom.Text = "_PUERTOS_COMM_";
            // 
            // ConfiguradorConexionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 552);
            this.Controls.Add(this._btExportar);
            this.Controls.Add(this._gboxDispositivos);
            this.Controls.Add(this._btAceptar);
            this.Controls.Add(this._btCancelar);
            this.Controls.Add(this._btImportar);
            this.Controls.Add(this._gboxTtl);
            this.Controls.Add(this._gboxPuertosAudio);
            this.Controls.Add(this._gboxMulticast);
            this.Controls.Add(this._gboxPuertosCom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfiguradorConexionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ConfiguradorConexionDialog";
            this._gboxDispositivos.ResumeLayout(false);
            this._gboxDispositivos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudTTL)).EndInit();
            this._gboxTtl.ResumeLayout(false);
            this._gboxTtl.PerformLayout();
            this._gboxPuertosAudio.ResumeLayout(false);
            this._gboxPuertosAudio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPuertoBase)).EndInit();
            this._gboxMulticast.ResumeLayout(false);
            this._gboxMulticast.PerformLayout();
            this._gboxPuertosCom.ResumeLayout(false);
            this._gboxPuertosCom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _btExportar;
        private System.Windows.Forms.Button _btCambiarDispositivos;
        private System.Windows.Forms.ColumnHeader _colNombre;
        private System.Windows.Forms.Label _lbDispositivos;
        private System.Windows.Forms.CheckBox _chkConfigurarEsteServidor;
        private System.Windows.Forms.ListView _listaDispositivos;
        private System.Windows.Forms.GroupBox _gboxDispositivos;
        private System.Windows.Forms.ErrorProvider _errores;
        private System.Windows.Forms.Button _btAceptar;
        private System.Windows.Forms.Button _btCancelar;
        private System.Windows.Forms.Button _btImportar;
        private System.Windows.Forms.GroupBox _gboxTtl;
        private System.Windows.Forms.NumericUpDown _nudTTL;
        private System.Windows.Forms.CheckBox _chkDefaultTtl;
        private System.Windows.Forms.Label _lbInfoTtl;
        private System.Windows.Forms.GroupBox _gboxPuertosAudio;
        private System.Windows.Forms.Button _btAyudaPuertoAudio;
        private System.Windows.Forms.CheckBox _chkDefaultPuertosAudio;
        private System.Windows.Forms.TextBox _txPuertosAudio;
        private System.Windows.Forms.Label _lbInfoPuertosAudio;
        private System.Windows.Forms.GroupBox _gboxMulticast;
        private System.Windows.Forms.CheckBox _chkDefaultMulicast;
        private DorteVik.IPAddressControl _ipMulticast;
        private System.Windows.Forms.Label _lbInfoMulticast;
        private System.Windows.Forms.GroupBox _gboxPuertosCom;
        private System.Windows.Forms.Label _lbPuertosAlternativos;
        private System.Windows.Forms.Label _lbPuertoPrincipal;
        private System.Windows.Forms.NumericUpDown _nudPuertoBase;
        private System.Windows.Forms.CheckBox _chkDefaultPuertoBase;
        private System.Windows.Forms.Button _btAyudaPuertosCom;
        private System.Windows.Forms.CheckBox _chkDefaultPuertosCom;
        private System.Windows.Forms.TextBox _txPuertosCom;
        private System.Windows.Forms.Label _lbInfoPuertosCom;
    }
}
