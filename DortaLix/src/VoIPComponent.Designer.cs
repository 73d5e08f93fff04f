#pragma warning disable 1591

namespace DortaLix
{
    partial class VoIPComponent
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this._panelTodo = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._gboxVolumenGeneral = new System.Windows.Forms.GroupBox();
            this._lbValorVolumen = new System.Windows.Forms.Label();
            this._chkVolumenGeneral = new System.Windows.Forms.CheckBox();
            this._volumenGeneral = new DorteVik.AoVolumenControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this._lbLatenciaVoip = new System.Windows.Forms.Label();
            this._cboxLatenciaVoip = new System.Windows.Forms.ComboBox();
            this._lbEstado = new System.Windows.Forms.Label();
            this._btSalir = new System.Windows.Forms.Button();
            this._btHablarParar = new System.Windows.Forms.Button();
            this._btConfigurarDispositivos = new System.Windows.Forms.Button();
            this._listaOyentes = new System.Windows.Forms.ListView();
            this._colObjetivos = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._panelTodo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._gboxVolumenGeneral.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panelTodo
            // 
            this._panelTodo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._panelTodo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelTodo.Controls.Add(this.tableLayoutPanel1);
            this._panelTodo.Controls.Add(this._btConfigurarDispositivos);
            this._panelTodo.Controls.Add(this._listaOyentes);
            this._panelTodo.Location = new System.Drawing.Point(204, 12);
            this._panelTodo.Name = "_panelTodo";
            this._panelTodo.Size = new System.Drawing.Size(495, 619);
            this._panelTodo.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._gboxVolumenGeneral, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbEstado, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._btSalir, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._btHablarParar, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(53, 342);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(390, 264);
            this.tableLayoutPanel1.TabIndex = 16;
            // 
            // _gboxVolumenGeneral
            // 
            this._gboxVolumenGeneral.Controls.Add(this._lbValorVolumen);
            this._gboxVolumenGeneral.Controls.Add(this._chkVolumenGeneral);
            this._gboxVolumenGeneral.Controls.Add(this._volumenGeneral);
            this._gboxVolumenGeneral.Location = new System.Drawing.Point(3, 3);
            this._gboxVolumenGeneral.Name = "_gboxVolumenGeneral";
            this._gboxVolumenGeneral.Size = new System.Drawing.Size(381, 81);
            this._gboxVolumenGeneral.TabIndex = 11;
            this._gboxVolumenGeneral.TabStop = false;
            this._gboxVolumenGeneral.Text = "groupBox1";
            // 
            // _lbValorVolumen
            // 
            this._lbValorVolumen.AutoSize = true;
            this._lbValorVolumen.Location = new System.Drawing.Point(338, 38);
            this._lbValorVolumen.Name = "_lbValorVolumen";
            this._lbValorVolumen.Size = new System.Drawing.Size(35, 13);
            this._lbValorVolumen.TabIndex = 2;
            this._lbValorVolumen.Text = "label1";
            // 
            // _chkVolumenGeneral
            // 
            this._chkVolumenGeneral.AutoSize = true;
            this._chkVolumenGeneral.Location = new System.Drawing.Point(15, 39);
            this._chkVolumenGeneral.Name = "_chkVolumenGeneral";
            this._chkVolumenGeneral.Size = new System.Drawing.Size(80, 17);
            this._chkVolumenGeneral.TabIndex = 1;
            this._chkVolumenGeneral.Text = "checkBox1";
            this._chkVolumenGeneral.UseVisualStyleBackColor = true;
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
            this._volumenGeneral.Location = new System.Drawing.Point(150, 19);
            this._volumenGeneral.MinimumSize = new System.Drawing.Size(80, 50);
            this._volumenGeneral.MostrarValorAlDeslizar = false;
            this._volumenGeneral.Name = "_volumenGeneral";
            this._volumenGeneral.Size = new System.Drawing.Size(182, 50);
            this._volumenGeneral.TabIndex = 0;
            this._volumenGeneral.Valor = 0;
            this._volumenGeneral.ValorMaximo = 100;
            this._volumenGeneral.ValorMinimo = 0;
            this._volumenGeneral.Vertical = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._lbLatenciaVoip);
            this.panel1.Controls.Add(this._cboxLatenciaVoip);
            this.panel1.Location = new System.Drawing.Point(3, 90);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 40);
            this.panel1.TabIndex = 15;
            // 
            // _lbLatenciaVoip
            // 
            this._lbLatenciaVoip.AutoSize = true;
            this._lbLatenciaVoip.Location = new System.Drawing.Point(12, 12);
            this._lbLatenciaVoip.Name = "_lbLatenciaVoip";
            this._lbLatenciaVoip.Size = new System.Drawing.Size(102, 13);
            this._lbLatenciaVoip.TabIndex = 13;
            this._lbLatenciaVoip.Text = "_LATENCIA_VOIP_";
            // 
            // _cboxLatenciaVoip
            // 
            this._cboxLatenciaVoip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxLatenciaVoip.FormattingEnabled = true;
            this._cboxLatenciaVoip.Location = new System.Drawing.Point(252, 9);
            this._cboxLatenciaVoip.Name = "_cboxLatenciaVoip";
            this._cboxLatenciaVoip.Size = new System.Drawing.Size(121, 21);
            this._cboxLatenciaVoip.TabIndex = 14;
            // 
            // _lbEstado
            // 
            this._lbEstado.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lbEstado.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbEstado.Location = new System.Drawing.Point(3, 202);
            this._lbEstado.Name = "_lbEstado";
            this._lbEstado.Size = new System.Drawing.Size(384, 30);
            this._lbEstado.TabIndex = 8;
            this._lbEstado.Text = "_ESTADO_";
            this._lbEstado.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _btSalir
            // 
            this._btSalir.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._btSalir.Location = new System.Drawing.Point(157, 238);
            this._btSalir.Name = "_btSalir";
            this._btSalir.Size = new System.Drawing.Size(75, 23);
            this._btSalir.TabIndex = 1;
            this._btSalir.Text = "_SALIR_";
            this._btSalir.UseVisualStyleBackColor = true;
            // 
            // _btHablarParar
            // 
            this._btHablarParar.Location = new System.Drawing.Point(3, 136);
            this._btHablarParar.Name = "_btHablarParar";
            this._btHablarParar.Size = new System.Drawing.Size(384, 63);
            this._btHablarParar.TabIndex = 0;
            this._btHablarParar.Text = "_HABLAR_";
            this._btHablarParar.UseVisualStyleBackColor = true;
            // 
            // _btConfigurarDispositivos
            // 
            this._btConfigurarDispositivos.Location = new System.Drawing.Point(168, 303);
            this._btConfigurarDispositivos.Name = "_btConfigurarDispositivos";
            this._btConfigurarDispositivos.Size = new System.Drawing.Size(157, 23);
            this._btConfigurarDispositivos.TabIndex = 12;
            this._btConfigurarDispositivos.Text = "button1";
            this._btConfigurarDispositivos.UseVisualStyleBackColor = true;
            // 
            // _listaOyentes
            // 
            this._listaOyentes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colObjetivos});
            this._listaOyentes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._listaOyentes.Location = new System.Drawing.Point(127, 14);
            this._listaOyentes.Name = "_listaOyentes";
            this._listaOyentes.Size = new System.Drawing.Size(239, 283);
            this._listaOyentes.TabIndex = 3;
            this._listaOyentes.UseCompatibleStateImageBehavior = false;
            this._listaOyentes.View = System.Windows.Forms.View.Details;
            // 
            // _colObjetivos
            // 
            this._colObjetivos.Text = "_DISPOTIVIOS_";
            this._colObjetivos.Width = 207;
            // 
            // VoIPComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(909, 657);
            this.Controls.Add(this._panelTodo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "VoIPComponent";
            this._panelTodo.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this._gboxVolumenGeneral.ResumeLayout(false);
            this._gboxVolumenGeneral.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Panel _panelTodo;
        private System.Windows.Forms.Button _btHablarParar;
        private System.Windows.Forms.Button _btSalir;
        private System.Windows.Forms.ListView _listaOyentes;

        private ZenteTo.ZenteToSet _datos;


        private System.Windows.Forms.ColumnHeader _colObjetivos;
        private Evbeto.AIP.IVoIPStreamControl _voipControl;
        private System.Windows.Forms.Label _lbEstado;
        private Evbeto.AIP.IDeviceControl _deviceControl;
        private bool _hablando;
        private bool _modoVoip;
        private int _idAreaFiltro;
        private int _idGrupoFiltro;

        private System.Collections.Generic.Dictionary<string, string> _objetivos;

        private System.Windows.Forms.Form _parent;
        private System.Windows.Forms.GroupBox _gboxVolumenGeneral;
        private System.Windows.Forms.CheckBox _chkVolumenGeneral;
        private DorteVik.AoVolumenControl _volumenGeneral;
        private System.Windows.Forms.Button _btConfigurarDispositivos;
        private System.Windows.Forms.Label _lbValorVolumen;
        private System.Windows.Forms.ComboBox _cboxLatenciaVoip;
        private System.Windows.Forms.Label _lbLatenciaVoip;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;


        private readonly static string VALOR_VOL_GENERAL_KEY = "voipcomponent_valor_vol_general";
        private readonly static string TIENE_VOL_GENERAL_KEY = "voipcomponent_tiene_vol_general";
        private readonly static string ULTIMA_LATENCIA_KEY = "voipcomponent_ultima_latencia";
    }
}
#pragma warning restore 1591
