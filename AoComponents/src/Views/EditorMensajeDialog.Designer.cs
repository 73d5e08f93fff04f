using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.UI;
using Extended;
using System;

namespace AoComponents.Views
{
    partial class EditorMensajeDialog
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
            this.components = new System.ComponentModel.Container();
            this._ttip = new System.Windows.Forms.ToolTip(this.components);
            this._btCancelar = new System.Windows.Forms.Button();
            this._btAceptar = new System.Windows.Forms.Button();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._tabConfiguracion = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._lbNombre = new System.Windows.Forms.Label();
            this._txNombre = new System.Windows.Forms.TextBox();
            this._gboxHorario = new System.Windows.Forms.GroupBox();
            this._opReproduccionPeriodica = new System.Windows.Forms.RadioButton();
            this._opReproduccionSimple = new System.Windows.Forms.RadioButton();
            this._lbRepeticionesPeriodo = new System.Windows.Forms.Label();
            this._tpPeriodo = new Extended.TimePickerEx();
            this._lbHoraInicio = new System.Windows.Forms.Label();
            this._lbRepeticionesFin = new System.Windows.Forms.Label();
            this._tpFinPeriodo = new Extended.TimePickerEx();
            this._tpHoraInicio = new Extended.TimePickerEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this._gboxDiasSemana = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._semanero = new DorteVik.DayOfWeekPicker();
            this._btNingunDia = new System.Windows.Forms.Button();
            this._btTodosDias = new System.Windows.Forms.Button();
            this._btDiasLaborables = new System.Windows.Forms.Button();
            this._gboxLimiteFechas = new System.Windows.Forms.GroupBox();
            this._lbFechaFin = new System.Windows.Forms.Label();
            this._lbFechaInicio = new System.Windows.Forms.Label();
            this._dtpFin = new System.Windows.Forms.DateTimePicker();
            this._dtpInicio = new System.Windows.Forms.DateTimePicker();
            this._chkLimiteFechaActivo = new System.Windows.Forms.CheckBox();
            this._tabAudio = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this._gboxDingDong = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._comboDingDong = new System.Windows.Forms.ComboBox();
            this._btSeleccionarAudioPrevio = new System.Windows.Forms.Button();
            this._btSeleccionarAudioCierre = new System.Windows.Forms.Button();
            this._lbAudioPrevio = new System.Windows.Forms.Label();
            this._lbAudioCierre = new System.Windows.Forms.Label();
            this._chkAudioPrevio = new System.Windows.Forms.CheckBox();
            this._chkAudioCierre = new System.Windows.Forms.CheckBox();
            this._gboxArchivoRemoto = new System.Windows.Forms.GroupBox();
            this._buttonDisplayRemoteFile = new DorteVik.ButtonWithDisplay();
            this._panelAudioPicker = new System.Windows.Forms.Panel();
            this._lbAudioErrorLocator = new System.Windows.Forms.Label();
            this._gboxCalidad = new System.Windows.Forms.GroupBox();
            this._cboxCalidad = new System.Windows.Forms.ComboBox();
            this._lbCalidad = new System.Windows.Forms.Label();
            this._gboxDuracionLimite = new System.Windows.Forms.GroupBox();
            this._timepickerDuracionLimite = new Extended.TimePickerEx();
            this._chkUsarLimiteDuracion = new System.Windows.Forms.CheckBox();
            this._tabDispositivos = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this._gboxDispositivos = new System.Windows.Forms.GroupBox();
            this._configurador = new AoComponents.UI.AoConfiguradorDispositivos();
            this._btInsertarDispositivo = new System.Windows.Forms.Button();
            this._gboxVolumenGeneral = new System.Windows.Forms.GroupBox();
            this._lbValorVolumen = new System.Windows.Forms.Label();
            this._chkVolumenGeneral = new System.Windows.Forms.CheckBox();
            this._sliderVolumenGeneral = new DorteVik.AoVolumenControl();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._tabControl.SuspendLayout();
            this._tabConfiguracion.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this._gboxHorario.SuspendLayout();
            this.panel1.SuspendLayout();
            this._gboxDiasSemana.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this._gboxLimiteFechas.SuspendLayout();
            this._tabAudio.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this._gboxDingDong.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._gboxArchivoRemoto.SuspendLayout();
            this._panelAudioPicker.SuspendLayout();
            this._gboxCalidad.SuspendLayout();
            this._gboxDuracionLimite.SuspendLayout();
            this._tabDispositivos.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this._gboxDispositivos.SuspendLayout();
            this._gboxVolumenGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _btCancelar
            // 
            this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCancelar.Location = new System.Drawing.Point(467, 658);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 26;
            this._btCancelar.Text = "_CANCEL_";
            this._btCancelar.UseVisualStyleBackColor = true;
            // 
            // _btAceptar
            // 
            this._btAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btAceptar.Location = new System.Drawing.Point(386, 658);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new System.Drawing.Size(75, 23);
            this._btAceptar.TabIndex = 25;
            this._btAceptar.Text = "_OK_";
            this._btAceptar.UseVisualStyleBackColor = true;
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this._tabConfiguracion);
            this._tabControl.Controls.Add(this._tabAudio);
            this._tabControl.Controls.Add(this._tabDispositivos);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(554, 652);
            this._tabControl.TabIndex = 24;
            // 
            // _tabConfiguracion
            // 
            this._tabConfiguracion.Controls.Add(this.tableLayoutPanel3);
            this._tabConfiguracion.Location = new System.Drawing.Point(4, 22);
            this._tabConfiguracion.Name = "_tabConfiguracion";
            this._tabConfiguracion.Padding = new System.Windows.Forms.Padding(3);
            this._tabConfiguracion.Size = new System.Drawing.Size(546, 626);
            this._tabConfiguracion.TabIndex = 0;
            this._tabConfiguracion.Text = "_CONFIGURACION_";
            this._tabConfiguracion.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._gboxHorario, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(540, 620);
            this.tableLayoutPanel3.TabIndex = 36;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this._lbNombre);
            this.panel2.Controls.Add(this._txNombre);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(534, 46);
            this.panel2.TabIndex = 30;
            // 
            // _lbNombre
            // 
            this._lbNombre.AutoSize = true;
            this._lbNombre.Location = new System.Drawing.Point(3, 0);
            this._lbNombre.Name = "_lbNombre";
            this._lbNombre.Size = new System.Drawing.Size(66, 13);
            this._lbNombre.TabIndex = 1;
            this._lbNombre.Text = "_NOMBRE_";
            // 
            // _txNombre
            // 
            this._txNombre.Location = new System.Drawing.Point(6, 16);
            this._txNombre.MaxLength = 30;
            this._txNombre.Name = "_txNombre";
            this._txNombre.Size = new System.Drawing.Size(239, 20);
            this._txNombre.TabIndex = 0;
            this._txNombre.TextChanged += new System.EventHandler(this._control_SomeChanged);
            // 
            // _gboxHorario
            // 
            this._gboxHorario.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxHorario.Controls.Add(this._opReproduccionPeriodica);
            this._gboxHorario.Controls.Add(this._opReproduccionSimple);
            this._gboxHorario.Controls.Add(this._lbRepeticionesPeriodo);
            this._gboxHorario.Controls.Add(this._tpPeriodo);
            this._gboxHorario.Controls.Add(this._lbHoraInicio);
            this._gboxHorario.Controls.Add(this._lbRepeticionesFin);
            this._gboxHorario.Controls.Add(this._tpFinPeriodo);
            this._gboxHorario.Controls.Add(this._tpHoraInicio);
            this._gboxHorario.Location = new System.Drawing.Point(3, 55);
            this._gboxHorario.Name = "_gboxHorario";
            this._gboxHorario.Size = new System.Drawing.Size(534, 133);
            this._gboxHorario.TabIndex = 38;
            this._gboxHorario.TabStop = false;
            this._gboxHorario.Text = "_HORA_INICIO_";
            // 
            // _opReproduccionPeriodica
            // 
            this._opReproduccionPeriodica.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._opReproduccionPeriodica.AutoSize = true;
            this._opReproduccionPeriodica.Location = new System.Drawing.Point(13, 105);
            this._opReproduccionPeriodica.Name = "_opReproduccionPeriodica";
            this._opReproduccionPeriodica.Size = new System.Drawing.Size(95, 17);
            this._opReproduccionPeriodica.TabIndex = 31;
            this._opReproduccionPeriodica.Text = "_PERIODICA_";
            this._opReproduccionPeriodica.UseVisualStyleBackColor = true;
            // 
            // _opReproduccionSimple
            // 
            this._opReproduccionSimple.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._opReproduccionSimple.AutoSize = true;
            this._opReproduccionSimple.Checked = true;
            this._opReproduccionSimple.Location = new System.Drawing.Point(13, 41);
            this._opReproduccionSimple.Name = "_opReproduccionSimple";
            this._opReproduccionSimple.Size = new System.Drawing.Size(76, 17);
            this._opReproduccionSimple.TabIndex = 30;
            this._opReproduccionSimple.TabStop = true;
            this._opReproduccionSimple.Text = "_SIMPLE_";
            this._opReproduccionSimple.UseVisualStyleBackColor = true;
            // 
            // _lbRepeticionesPeriodo
            // 
            this._lbRepeticionesPeriodo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lbRepeticionesPeriodo.AutoSize = true;
            this._lbRepeticionesPeriodo.Location = new System.Drawing.Point(373, 81);
            this._lbRepeticionesPeriodo.Name = "_lbRepeticionesPeriodo";
            this._lbRepeticionesPeriodo.Size = new System.Drawing.Size(68, 13);
            this._lbRepeticionesPeriodo.TabIndex = 3;
            this._lbRepeticionesPeriodo.Text = "_PERIODO_";
            // 
            // _tpPeriodo
            // 
            this._tpPeriodo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._tpPeriodo.Hora = 0;
            this._tpPeriodo.Location = new System.Drawing.Point(352, 97);
            this._tpPeriodo.Minuto = 0;
            this._tpPeriodo.Name = "_tpPeriodo";
            this._tpPeriodo.Segundo = 0;
            this._tpPeriodo.Size = new System.Drawing.Size(160, 30);
            this._tpPeriodo.TabIndex = 0;
            this._tpPeriodo.Value = System.TimeSpan.Parse("00:00:00");
            this._tpPeriodo.ValueChanged += new System.EventHandler(this._control_SomeChanged);
            // 
            // _lbHoraInicio
            // 
            this._lbHoraInicio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lbHoraInicio.AutoSize = true;
            this._lbHoraInicio.Location = new System.Drawing.Point(194, 18);
            this._lbHoraInicio.Name = "_lbHoraInicio";
            this._lbHoraInicio.Size = new System.Drawing.Size(51, 13);
            this._lbHoraInicio.TabIndex = 29;
            this._lbHoraInicio.Text = "_INICIO_";
            // 
            // _lbRepeticionesFin
            // 
            this._lbRepeticionesFin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lbRepeticionesFin.AutoSize = true;
            this._lbRepeticionesFin.Location = new System.Drawing.Point(194, 81);
            this._lbRepeticionesFin.Name = "_lbRepeticionesFin";
            this._lbRepeticionesFin.Size = new System.Drawing.Size(73, 13);
            this._lbRepeticionesFin.TabIndex = 2;
            this._lbRepeticionesFin.Text = "_HORA_FIN_";
            // 
            // _tpFinPeriodo
            // 
            this._tpFinPeriodo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._tpFinPeriodo.Hora = 0;
            this._tpFinPeriodo.Location = new System.Drawing.Point(169, 97);
            this._tpFinPeriodo.Minuto = 0;
            this._tpFinPeriodo.Name = "_tpFinPeriodo";
            this._tpFinPeriodo.Segundo = 0;
            this._tpFinPeriodo.Size = new System.Drawing.Size(160, 30);
            this._tpFinPeriodo.TabIndex = 1;
            this._tpFinPeriodo.Value = System.TimeSpan.Parse("00:00:00");
            this._tpFinPeriodo.ValueChanged += new System.EventHandler(this._control_SomeChanged);
            // 
            // _tpHoraInicio
            // 
            this._tpHoraInicio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._tpHoraInicio.Hora = 0;
            this._tpHoraInicio.Location = new System.Drawing.Point(169, 34);
            this._tpHoraInicio.Minuto = 0;
            this._tpHoraInicio.Name = "_tpHoraInicio";
            this._tpHoraInicio.Segundo = 0;
            this._tpHoraInicio.Size = new System.Drawing.Size(163, 30);
            this._tpHoraInicio.TabIndex = 0;
            this._tpHoraInicio.Value = System.TimeSpan.Parse("00:00:00");
            this._tpHoraInicio.ValueChanged += new System.EventHandler(this._control_SomeChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this._gboxDiasSemana);
            this.panel1.Controls.Add(this._gboxLimiteFechas);
            this.panel1.Location = new System.Drawing.Point(3, 194);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(534, 153);
            this.panel1.TabIndex = 39;
            // 
            // _gboxDiasSemana
            // 
            this._gboxDiasSemana.Controls.Add(this.tableLayoutPanel2);
            this._gboxDiasSemana.Location = new System.Drawing.Point(3, 3);
            this._gboxDiasSemana.Name = "_gboxDiasSemana";
            this._gboxDiasSemana.Size = new System.Drawing.Size(264, 133);
            this._gboxDiasSemana.TabIndex = 21;
            this._gboxDiasSemana.TabStop = false;
            this._gboxDiasSemana.Text = "_DIAS_SEMANA_";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this._semanero, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._btNingunDia, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this._btTodosDias, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._btDiasLaborables, 1, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(4, 19);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(254, 108);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // _semanero
            // 
            this._semanero.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel2.SetColumnSpan(this._semanero, 3);
            this._semanero.Cultura = new System.Globalization.CultureInfo("es");
            this._semanero.Dias = new System.DayOfWeek[0];
            this._semanero.Location = new System.Drawing.Point(14, 3);
            this._semanero.MinimumSize = new System.Drawing.Size(150, 50);
            this._semanero.Name = "_semanero";
            this._semanero.Size = new System.Drawing.Size(225, 50);
            this._semanero.TabIndex = 3;
            // 
            // _btNingunDia
            // 
            this._btNingunDia.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btNingunDia.Location = new System.Drawing.Point(175, 69);
            this._btNingunDia.Name = "_btNingunDia";
            this._btNingunDia.Size = new System.Drawing.Size(71, 23);
            this._btNingunDia.TabIndex = 4;
            this._btNingunDia.Text = "_NONE_";
            this._btNingunDia.UseVisualStyleBackColor = true;
            this._btNingunDia.Click += new System.EventHandler(this._btNingunDia_Click);
            // 
            // _btTodosDias
            // 
            this._btTodosDias.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btTodosDias.Location = new System.Drawing.Point(7, 69);
            this._btTodosDias.Name = "_btTodosDias";
            this._btTodosDias.Size = new System.Drawing.Size(70, 23);
            this._btTodosDias.TabIndex = 1;
            this._btTodosDias.Text = "_ALL_";
            this._btTodosDias.UseVisualStyleBackColor = true;
            this._btTodosDias.Click += new System.EventHandler(this._btTodosDias_Click);
            // 
            // _btDiasLaborables
            // 
            this._btDiasLaborables.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btDiasLaborables.Location = new System.Drawing.Point(91, 69);
            this._btDiasLaborables.Name = "_btDiasLaborables";
            this._btDiasLaborables.Size = new System.Drawing.Size(70, 23);
            this._btDiasLaborables.TabIndex = 2;
            this._btDiasLaborables.Text = "_LAB_";
            this._btDiasLaborables.UseVisualStyleBackColor = true;
            this._btDiasLaborables.Click += new System.EventHandler(this._btDiasLaborables_Click);
            // 
            // _gboxLimiteFechas
            // 
            this._gboxLimiteFechas.Controls.Add(this._lbFechaFin);
            this._gboxLimiteFechas.Controls.Add(this._lbFechaInicio);
            this._gboxLimiteFechas.Controls.Add(this._dtpFin);
            this._gboxLimiteFechas.Controls.Add(this._dtpInicio);
            this._gboxLimiteFechas.Controls.Add(this._chkLimiteFechaActivo);
            this._gboxLimiteFechas.Location = new System.Drawing.Point(275, 3);
            this._gboxLimiteFechas.Name = "_gboxLimiteFechas";
            this._gboxLimiteFechas.Size = new System.Drawing.Size(252, 133);
            this._gboxLimiteFechas.TabIndex = 8;
            this._gboxLimiteFechas.TabStop = false;
            // 
            // _lbFechaFin
            // 
            this._lbFechaFin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbFechaFin.AutoSize = true;
            this._lbFechaFin.Location = new System.Drawing.Point(13, 82);
            this._lbFechaFin.Name = "_lbFechaFin";
            this._lbFechaFin.Size = new System.Drawing.Size(36, 13);
            this._lbFechaFin.TabIndex = 9;
            this._lbFechaFin.Text = "_FIN_";
            // 
            // _lbFechaInicio
            // 
            this._lbFechaInicio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbFechaInicio.AutoSize = true;
            this._lbFechaInicio.Location = new System.Drawing.Point(13, 30);
            this._lbFechaInicio.Name = "_lbFechaInicio";
            this._lbFechaInicio.Size = new System.Drawing.Size(51, 13);
            this._lbFechaInicio.TabIndex = 8;
            this._lbFechaInicio.Text = "_INICIO_";
            // 
            // _dtpFin
            // 
            this._dtpFin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._dtpFin.Location = new System.Drawing.Point(16, 98);
            this._dtpFin.Name = "_dtpFin";
            this._dtpFin.Size = new System.Drawing.Size(221, 20);
            this._dtpFin.TabIndex = 7;
            // 
            // _dtpInicio
            // 
            this._dtpInicio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._dtpInicio.Location = new System.Drawing.Point(16, 46);
            this._dtpInicio.Name = "_dtpInicio";
            this._dtpInicio.Size = new System.Drawing.Size(221, 20);
            this._dtpInicio.TabIndex = 6;
            // 
            // _chkLimiteFechaActivo
            // 
            this._chkLimiteFechaActivo.AutoSize = true;
            this._chkLimiteFechaActivo.Location = new System.Drawing.Point(9, 0);
            this._chkLimiteFechaActivo.Name = "_chkLimiteFechaActivo";
            this._chkLimiteFechaActivo.Size = new System.Drawing.Size(121, 17);
            this._chkLimiteFechaActivo.TabIndex = 5;
            this._chkLimiteFechaActivo.Text = "_LIMITE_FECHAS_";
            this._chkLimiteFechaActivo.UseVisualStyleBackColor = true;
            // 
            // _tabAudio
            // 
            this._tabAudio.Controls.Add(this.tableLayoutPanel4);
            this._tabAudio.Location = new System.Drawing.Point(4, 22);
            this._tabAudio.Name = "_tabAudio";
            this._tabAudio.Padding = new System.Windows.Forms.Padding(3);
            this._tabAudio.Size = new System.Drawing.Size(546, 626);
            this._tabAudio.TabIndex = 2;
            this._tabAudio.Text = "_AUDIO_";
            this._tabAudio.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this._gboxDingDong, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this._gboxArchivoRemoto, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this._panelAudioPicker, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this._gboxCalidad, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this._gboxDuracionLimite, 0, 3);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 6;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(532, 541);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // _gboxDingDong
            // 
            this._gboxDingDong.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxDingDong.Controls.Add(this.tableLayoutPanel1);
            this._gboxDingDong.Location = new System.Drawing.Point(3, 356);
            this._gboxDingDong.Name = "_gboxDingDong";
            this._gboxDingDong.Size = new System.Drawing.Size(526, 109);
            this._gboxDingDong.TabIndex = 41;
            this._gboxDingDong.TabStop = false;
            this._gboxDingDong.Text = "_SONIDO_PREVIO_Y_CIERRE_";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.06667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.93333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 163F));
            this.tableLayoutPanel1.Controls.Add(this._comboDingDong, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._btSeleccionarAudioPrevio, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._btSeleccionarAudioCierre, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this._lbAudioPrevio, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbAudioCierre, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._chkAudioPrevio, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._chkAudioCierre, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(520, 90);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _comboDingDong
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._comboDingDong, 2);
            this._comboDingDong.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboDingDong.FormattingEnabled = true;
            this._comboDingDong.Location = new System.Drawing.Point(10, 4);
            this._comboDingDong.Margin = new System.Windows.Forms.Padding(10, 4, 12, 3);
            this._comboDingDong.Name = "_comboDingDong";
            this._comboDingDong.Size = new System.Drawing.Size(164, 21);
            this._comboDingDong.TabIndex = 0;
            // 
            // _btSeleccionarAudioPrevio
            // 
            this._btSeleccionarAudioPrevio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btSeleccionarAudioPrevio.Location = new System.Drawing.Point(359, 33);
            this._btSeleccionarAudioPrevio.Name = "_btSeleccionarAudioPrevio";
            this._btSeleccionarAudioPrevio.Size = new System.Drawing.Size(158, 23);
            this._btSeleccionarAudioPrevio.TabIndex = 1;
            this._btSeleccionarAudioPrevio.Text = "_EXPLORAR_";
            this._btSeleccionarAudioPrevio.UseVisualStyleBackColor = true;
            // 
            // _btSeleccionarAudioCierre
            // 
            this._btSeleccionarAudioCierre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btSeleccionarAudioCierre.Location = new System.Drawing.Point(359, 63);
            this._btSeleccionarAudioCierre.Name = "_btSeleccionarAudioCierre";
            this._btSeleccionarAudioCierre.Size = new System.Drawing.Size(158, 23);
            this._btSeleccionarAudioCierre.TabIndex = 2;
            this._btSeleccionarAudioCierre.Text = "_EXPLORAR_";
            this._btSeleccionarAudioCierre.UseVisualStyleBackColor = true;
            // 
            // _lbAudioPrevio
            // 
            this._lbAudioPrevio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbAudioPrevio.AutoSize = true;
            this._lbAudioPrevio.Location = new System.Drawing.Point(149, 38);
            this._lbAudioPrevio.Margin = new System.Windows.Forms.Padding(3, 0, 6, 0);
            this._lbAudioPrevio.Name = "_lbAudioPrevio";
            this._lbAudioPrevio.Size = new System.Drawing.Size(201, 13);
            this._lbAudioPrevio.TabIndex = 5;
            this._lbAudioPrevio.Text = "label3";
            // 
            // _lbAudioCierre
            // 
            this._lbAudioCierre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbAudioCierre.AutoSize = true;
            this._lbAudioCierre.Location = new System.Drawing.Point(149, 68);
            this._lbAudioCierre.Margin = new System.Windows.Forms.Padding(3, 0, 6, 0);
            this._lbAudioCierre.Name = "_lbAudioCierre";
            this._lbAudioCierre.Size = new System.Drawing.Size(201, 13);
            this._lbAudioCierre.TabIndex = 6;
            this._lbAudioCierre.Text = "label4";
            // 
            // _chkAudioPrevio
            // 
            this._chkAudioPrevio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._chkAudioPrevio.AutoSize = true;
            this._chkAudioPrevio.Location = new System.Drawing.Point(10, 36);
            this._chkAudioPrevio.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._chkAudioPrevio.Name = "_chkAudioPrevio";
            this._chkAudioPrevio.Size = new System.Drawing.Size(133, 17);
            this._chkAudioPrevio.TabIndex = 7;
            this._chkAudioPrevio.Text = "_PREVIO_";
            this._chkAudioPrevio.UseVisualStyleBackColor = true;
            // 
            // _chkAudioCierre
            // 
            this._chkAudioCierre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._chkAudioCierre.AutoSize = true;
            this._chkAudioCierre.Location = new System.Drawing.Point(10, 66);
            this._chkAudioCierre.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._chkAudioCierre.Name = "_chkAudioCierre";
            this._chkAudioCierre.Size = new System.Drawing.Size(133, 17);
            this._chkAudioCierre.TabIndex = 8;
            this._chkAudioCierre.Text = "_CIERRE_";
            this._chkAudioCierre.UseVisualStyleBackColor = true;
            // 
            // _gboxArchivoRemoto
            // 
            this._gboxArchivoRemoto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxArchivoRemoto.Controls.Add(this._buttonDisplayRemoteFile);
            this._gboxArchivoRemoto.Location = new System.Drawing.Point(3, 3);
            this._gboxArchivoRemoto.Name = "_gboxArchivoRemoto";
            this._gboxArchivoRemoto.Size = new System.Drawing.Size(526, 64);
            this._gboxArchivoRemoto.TabIndex = 38;
            this._gboxArchivoRemoto.TabStop = false;
            this._gboxArchivoRemoto.Text = "Archivo";
            // 
            // _buttonDisplayRemoteFile
            // 
            this._buttonDisplayRemoteFile.ButtonText = "_SEL_";
            this._buttonDisplayRemoteFile.Dock = System.Windows.Forms.DockStyle.Left;
            this._buttonDisplayRemoteFile.HintText = null;
            this._buttonDisplayRemoteFile.Location = new System.Drawing.Point(3, 16);
            this._buttonDisplayRemoteFile.Name = "_buttonDisplayRemoteFile";
            this._buttonDisplayRemoteFile.Size = new System.Drawing.Size(509, 45);
            this._buttonDisplayRemoteFile.TabIndex = 38;
            // 
            // _panelAudioPicker
            // 
            this._panelAudioPicker.Controls.Add(this._lbAudioErrorLocator);
            this._panelAudioPicker.Location = new System.Drawing.Point(3, 73);
            this._panelAudioPicker.Name = "_panelAudioPicker";
            this._panelAudioPicker.Size = new System.Drawing.Size(526, 154);
            this._panelAudioPicker.TabIndex = 39;
            // 
            // _lbAudioErrorLocator
            // 
            this._lbAudioErrorLocator.AutoSize = true;
            this._lbAudioErrorLocator.Location = new System.Drawing.Point(21, 11);
            this._lbAudioErrorLocator.Name = "_lbAudioErrorLocator";
            this._lbAudioErrorLocator.Size = new System.Drawing.Size(48, 13);
            this._lbAudioErrorLocator.TabIndex = 0;
            this._lbAudioErrorLocator.Text = "lb_error_";
            // 
            // _gboxCalidad
            // 
            this._gboxCalidad.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxCalidad.Controls.Add(this._cboxCalidad);
            this._gboxCalidad.Controls.Add(this._lbCalidad);
            this._gboxCalidad.Location = new System.Drawing.Point(3, 233);
            this._gboxCalidad.Name = "_gboxCalidad";
            this._gboxCalidad.Padding = new System.Windows.Forms.Padding(0);
            this._gboxCalidad.Size = new System.Drawing.Size(526, 51);
            this._gboxCalidad.TabIndex = 40;
            this._gboxCalidad.TabStop = false;
            // 
            // _cboxCalidad
            // 
            this._cboxCalidad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxCalidad.FormattingEnabled = true;
            this._cboxCalidad.Location = new System.Drawing.Point(226, 16);
            this._cboxCalidad.Name = "_cboxCalidad";
            this._cboxCalidad.Size = new System.Drawing.Size(123, 21);
            this._cboxCalidad.TabIndex = 35;
            this._cboxCalidad.SelectedIndexChanged += new System.EventHandler(this._control_SomeChanged);
            // 
            // _lbCalidad
            // 
            this._lbCalidad.AutoSize = true;
            this._lbCalidad.Location = new System.Drawing.Point(10, 19);
            this._lbCalidad.Name = "_lbCalidad";
            this._lbCalidad.Size = new System.Drawing.Size(65, 13);
            this._lbCalidad.TabIndex = 34;
            this._lbCalidad.Text = "_CALIDAD_";
            // 
            // _gboxDuracionLimite
            // 
            this._gboxDuracionLimite.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxDuracionLimite.Controls.Add(this._timepickerDuracionLimite);
            this._gboxDuracionLimite.Controls.Add(this._chkUsarLimiteDuracion);
            this._gboxDuracionLimite.Location = new System.Drawing.Point(3, 290);
            this._gboxDuracionLimite.Name = "_gboxDuracionLimite";
            this._gboxDuracionLimite.Padding = new System.Windows.Forms.Padding(0);
            this._gboxDuracionLimite.Size = new System.Drawing.Size(526, 60);
            this._gboxDuracionLimite.TabIndex = 42;
            this._gboxDuracionLimite.TabStop = false;
            // 
            // _timepickerDuracionLimite
            // 
            this._timepickerDuracionLimite.Hora = 0;
            this._timepickerDuracionLimite.Location = new System.Drawing.Point(226, 16);
            this._timepickerDuracionLimite.Minuto = 0;
            this._timepickerDuracionLimite.Name = "_timepickerDuracionLimite";
            this._timepickerDuracionLimite.Segundo = 0;
            this._timepickerDuracionLimite.Size = new System.Drawing.Size(123, 30);
            this._timepickerDuracionLimite.TabIndex = 36;
            this._timepickerDuracionLimite.Value = System.TimeSpan.Parse("00:00:00");
            this._timepickerDuracionLimite.ValueChanged += new System.EventHandler(this._timepickerDuracionLimite_ValueChanged);
            // 
            // _chkUsarLimiteDuracion
            // 
            this._chkUsarLimiteDuracion.AutoSize = true;
            this._chkUsarLimiteDuracion.Location = new System.Drawing.Point(13, 23);
            this._chkUsarLimiteDuracion.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._chkUsarLimiteDuracion.Name = "_chkUsarLimiteDuracion";
            this._chkUsarLimiteDuracion.Size = new System.Drawing.Size(172, 17);
            this._chkUsarLimiteDuracion.TabIndex = 35;
            this._chkUsarLimiteDuracion.Text = "_USAR_LIMITE_DURACION_";
            this._chkUsarLimiteDuracion.UseVisualStyleBackColor = true;
            this._chkUsarLimiteDuracion.CheckedChanged += new System.EventHandler(this._chkUsarLimiteDuracion_CheckedChanged);
            // 
            // _tabDispositivos
            // 
            this._tabDispositivos.Controls.Add(this.tableLayoutPanel5);
            this._tabDispositivos.Location = new System.Drawing.Point(4, 22);
            this._tabDispositivos.Name = "_tabDispositivos";
            this._tabDispositivos.Padding = new System.Windows.Forms.Padding(3);
            this._tabDispositivos.Size = new System.Drawing.Size(546, 626);
            this._tabDispositivos.TabIndex = 1;
            this._tabDispositivos.Text = "_DISPOSITIVOS_";
            this._tabDispositivos.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this._gboxDispositivos, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this._gboxVolumenGeneral, 0, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(540, 620);
            this.tableLayoutPanel5.TabIndex = 27;
            // 
            // _gboxDispositivos
            // 
            this._gboxDispositivos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxDispositivos.Controls.Add(this._configurador);
            this._gboxDispositivos.Controls.Add(this._btInsertarDispositivo);
            this._gboxDispositivos.Location = new System.Drawing.Point(3, 3);
            this._gboxDispositivos.Name = "_gboxDispositivos";
            this._gboxDispositivos.Size = new System.Drawing.Size(534, 523);
            this._gboxDispositivos.TabIndex = 26;
            this._gboxDispositivos.TabStop = false;
            this._gboxDispositivos.Text = "groupBox1";
            // 
            // _configurador
            // 
            this._configurador.Location = new System.Drawing.Point(6, 19);
            this._configurador.Name = "_configurador";
            this._configurador.ReproducirAudioCheckBoxEnabled = false;
            this._configurador.Size = new System.Drawing.Size(496, 469);
            this._configurador.TabIndex = 7;
            this._configurador.DispositivosStateChanged += new System.EventHandler(this._configurador_DispositivosStateChanged);
            // 
            // _btInsertarDispositivo
            // 
            this._btInsertarDispositivo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btInsertarDispositivo.Location = new System.Drawing.Point(6, 494);
            this._btInsertarDispositivo.Name = "_btInsertarDispositivo";
            this._btInsertarDispositivo.Size = new System.Drawing.Size(196, 23);
            this._btInsertarDispositivo.TabIndex = 6;
            this._btInsertarDispositivo.Text = "_AÑADIR_";
            this._btInsertarDispositivo.UseVisualStyleBackColor = true;
            // 
            // _gboxVolumenGeneral
            // 
            this._gboxVolumenGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxVolumenGeneral.Controls.Add(this._lbValorVolumen);
            this._gboxVolumenGeneral.Controls.Add(this._chkVolumenGeneral);
            this._gboxVolumenGeneral.Controls.Add(this._sliderVolumenGeneral);
            this._gboxVolumenGeneral.Location = new System.Drawing.Point(3, 532);
            this._gboxVolumenGeneral.Name = "_gboxVolumenGeneral";
            this._gboxVolumenGeneral.Size = new System.Drawing.Size(534, 85);
            this._gboxVolumenGeneral.TabIndex = 25;
            this._gboxVolumenGeneral.TabStop = false;
            this._gboxVolumenGeneral.Text = "_VOLUMEN_ESPECIAL_";
            // 
            // _lbValorVolumen
            // 
            this._lbValorVolumen.AutoSize = true;
            this._lbValorVolumen.Location = new System.Drawing.Point(453, 36);
            this._lbValorVolumen.Name = "_lbValorVolumen";
            this._lbValorVolumen.Size = new System.Drawing.Size(35, 13);
            this._lbValorVolumen.TabIndex = 2;
            this._lbValorVolumen.Text = "label1";
            // 
            // _chkVolumenGeneral
            // 
            this._chkVolumenGeneral.AutoSize = true;
            this._chkVolumenGeneral.Location = new System.Drawing.Point(6, 36);
            this._chkVolumenGeneral.Name = "_chkVolumenGeneral";
            this._chkVolumenGeneral.Size = new System.Drawing.Size(210, 17);
            this._chkVolumenGeneral.TabIndex = 1;
            this._chkVolumenGeneral.Text = "_HABILITAR_VOLUMEN_GENERAL_";
            this._chkVolumenGeneral.UseVisualStyleBackColor = true;
            // 
            // _sliderVolumenGeneral
            // 
            this._sliderVolumenGeneral.AlturaBarra = 10;
            this._sliderVolumenGeneral.Border = System.Windows.Forms.BorderStyle.None;
            this._sliderVolumenGeneral.ColorEtiquetaValor = System.Drawing.SystemColors.Info;
            this._sliderVolumenGeneral.ColorFondoBarra = System.Drawing.Color.LimeGreen;
            this._sliderVolumenGeneral.ColorFrenteBarra = System.Drawing.Color.FromArgb(0, 0, 0);
            this._sliderVolumenGeneral.EtiquetaIzquierdaArriba = false;
            this._sliderVolumenGeneral.Incremento = 1;
            this._sliderVolumenGeneral.Invertido = false;
            this._sliderVolumenGeneral.Location = new System.Drawing.Point(239, 19);
            this._sliderVolumenGeneral.MinimumSize = new System.Drawing.Size(80, 50);
            this._sliderVolumenGeneral.MostrarValorAlDeslizar = false;
            this._sliderVolumenGeneral.Name = "_sliderVolumenGeneral";
            this._sliderVolumenGeneral.Size = new System.Drawing.Size(203, 50);
            this._sliderVolumenGeneral.TabIndex = 0;
            this._sliderVolumenGeneral.Valor = 55;
            this._sliderVolumenGeneral.ValorMaximo = 100;
            this._sliderVolumenGeneral.ValorMinimo = 0;
            this._sliderVolumenGeneral.Vertical = false;
            this._sliderVolumenGeneral.ValorChanged += new System.EventHandler(this._control_SomeChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // EditorMensajeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 693);
            this.Controls.Add(this._btCancelar);
            this.Controls.Add(this._btAceptar);
            this.Controls.Add(this._tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditorMensajeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "EdicionMensajeDialog";
            this._tabControl.ResumeLayout(false);
            this._tabConfiguracion.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this._gboxHorario.ResumeLayout(false);
            this._gboxHorario.PerformLayout();
            this.panel1.ResumeLayout(false);
            this._gboxDiasSemana.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this._gboxLimiteFechas.ResumeLayout(false);
            this._gboxLimiteFechas.PerformLayout();
            this._tabAudio.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this._gboxDingDong.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._gboxArchivoRemoto.ResumeLayout(false);
            this._panelAudioPicker.ResumeLayout(false);
            this._panelAudioPicker.PerformLayout();
            this._gboxCalidad.ResumeLayout(false);
            this._gboxCalidad.PerformLayout();
            this._gboxDuracionLimite.ResumeLayout(false);
            this._gboxDuracionLimite.PerformLayout();
            this._tabDispositivos.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this._gboxDispositivos.ResumeLayout(false);
            this._gboxVolumenGeneral.ResumeLayout(false);
            this._gboxVolumenGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AoComponents.UI.Legacy.AudioPicker _apArchivo;
        private ArchivoAudio _audio = null;
        private bool _cargandoDesdeControlador = false;
        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage _tabConfiguracion;
        private System.Windows.Forms.TextBox _txNombre;
        private System.Windows.Forms.Label _lbNombre;
        private System.Windows.Forms.TabPage _tabDispositivos;
        private System.Windows.Forms.GroupBox _gboxDispositivos;
        private System.Windows.Forms.Button _btInsertarDispositivo;
        private System.Windows.Forms.GroupBox _gboxVolumenGeneral;
        private System.Windows.Forms.Label _lbValorVolumen;
        private System.Windows.Forms.CheckBox _chkVolumenGeneral;
        private DorteVik.AoVolumenControl _sliderVolumenGeneral;
        private System.Windows.Forms.Button _btCancelar;
        private System.Windows.Forms.Button _btAceptar;
        private System.Windows.Forms.ToolTip _ttip;
        private AoConfiguradorDispositivos _configurador;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TabPage _tabAudio;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.GroupBox _gboxArchivoRemoto;
        private DorteVik.ButtonWithDisplay _buttonDisplayRemoteFile;
        private System.Windows.Forms.Panel _panelAudioPicker;
        private System.Windows.Forms.Label _lbAudioErrorLocator;
        private System.Windows.Forms.GroupBox _gboxCalidad;
        private System.Windows.Forms.ComboBox _cboxCalidad;
        private System.Windows.Forms.Label _lbCalidad;
        private System.Windows.Forms.GroupBox _gboxDingDong;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox _comboDingDong;
        private System.Windows.Forms.Button _btSeleccionarAudioPrevio;
        private System.Windows.Forms.Button _btSeleccionarAudioCierre;
        private System.Windows.Forms.Label _lbAudioPrevio;
        private System.Windows.Forms.Label _lbAudioCierre;
        private System.Windows.Forms.CheckBox _chkAudioPrevio;
        private System.Windows.Forms.CheckBox _chkAudioCierre;
        private string _pathAudioCierre = null;
        private string _pathAudioPrevio = null;
        private System.Windows.Forms.GroupBox _gboxHorario;
        private System.Windows.Forms.RadioButton _opReproduccionPeriodica;
        private System.Windows.Forms.RadioButton _opReproduccionSimple;
        private System.Windows.Forms.Label _lbRepeticionesPeriodo;
        private Extended.TimePickerEx _tpPeriodo;
        private System.Windows.Forms.Label _lbHoraInicio;
        private System.Windows.Forms.Label _lbRepeticionesFin;
        private Extended.TimePickerEx _tpFinPeriodo;
        private Extended.TimePickerEx _tpHoraInicio;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox _gboxDiasSemana;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DorteVik.DayOfWeekPicker _semanero;
        private System.Windows.Forms.Button _btNingunDia;
        private System.Windows.Forms.Button _btTodosDias;
        private System.Windows.Forms.Button _btDiasLaborables;
        private System.Windows.Forms.GroupBox _gboxLimiteFechas;
        private System.Windows.Forms.Label _lbFechaFin;
        private System.Windows.Forms.Label _lbFechaInicio;
        private System.Windows.Forms.DateTimePicker _dtpFin;
        private System.Windows.Forms.DateTimePicker _dtpInicio;
        private System.Windows.Forms.CheckBox _chkLimiteFechaActivo;
        private System.Windows.Forms.GroupBox _gboxDuracionLimite;
        private Extended.TimePickerEx _timepickerDuracionLimite;
        private System.Windows.Forms.CheckBox _chkUsarLimiteDuracion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
    }
}
