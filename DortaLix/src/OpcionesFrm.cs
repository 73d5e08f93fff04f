/*
 * Runs a modal options dialog that shows the stored application settings on three tabs and, on
 * accept, writes them back. The constructor builds the controls, then `Init` wires events, loads
 * the settings into `_configActual`, localizes the texts, fills the language list and copies the
 * settings into the controls. Password handling rests on shared state: `_randomTextPassword` fills
 * the password boxes so the real password is not displayed, and `_intentoCambioPassword` tracks
 * whether the user edited them or toggled protection. On OK, `_btAceptar_Click` builds a fresh
 * settings object, compares it with `_configActual`, confirms any password change, saves, and
 * updates the auth service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AoComponents.Data.Settings;
using AoComponents.UI.Legacy;
using AoComponents.Services.Auth;

namespace DortaLix
{
    /// <summary>
    /// Callers read `DialogResult` after the dialog closes. OK means new settings were saved.
    /// Cancel covers both an accept with nothing changed and a cancel. `LimpiarAlSalir` is reported
    /// separately because the workspace reset does not wait for OK.
    /// </summary>
    public class OpcionesFrm : SecureForm, ICulturizable
    {
        private ComboBox _cboxIdioma;
        private GroupBox _gboxInterface;
        private CheckBox _chkNoCerrar;
        private CheckBox _chkAreaNotificacion;
        private GroupBox _gboxIdioma;
        private GroupBox _gboxPassword;
        private Button _btAceptar;
        private Button _btCancelar;
        private CheckBox _chkPasswordSalida;
        private CheckBox _chkPermitirVozSinPassword;
        private CheckBox _chkActivarPassword;
        private TextBox _txPassword;
        private Label _lbPasswordRepetido;
        private Label _lbPassword;
        private TextBox _txPasswordRepetido;
        /// <summary>
        /// Shows the password validation message beside `_txPassword` when accept is refused.
        /// </summary>
        private ErrorProvider _errores;
        private GroupBox _gboxWorkspace;
        private Button _btLimpiarWorkspace;
        private Button _btDispositivosPorUltimaConexion;
        private CheckBox _chkGuardarWorkspace;
        private CheckBox _chkAutoRun;
        private TabControl tabControl1;
        private TabPage _tabGeneral;
        private TabPage _tabRed;
        private GroupBox _gboxNombreServidor;
        private TextBox _txNombreServidor;
        private RadioButton _opNombreServidorPersonalizado;
        private RadioButton _opNombreServidorPorDefecto;
        private TabPage _tabSeguridad;
        private CheckBox _chkPasswordEntrada;
        private IContainer components;
        /// <summary>
        /// Settings as loaded in `Init`. They are the baseline for the no-change test on accept,
        /// for the XOR in `OnCambioActivarPassword`, and for the stored password that is kept or
        /// checked against the confirmation dialog. They are not reloaded after a save, because the
        /// form closes.
        /// </summary>
        private AppSettings _configActual;
        /// <summary>
        /// True when a password box was edited or the protection checkbox differs from its saved
        /// state. It decides whether `FormularioASettings` takes the typed password and whether
        /// accept asks for confirmation.
        /// </summary>
        private Boolean _intentoCambioPassword;
        private Boolean _limpiarAlSalir;
        private Boolean _cambioEnPuertos;
        private Int32 _tempTTL;
        private String _tempDireccionMulticast;
        private String _tempPuertosComunicaciones;
        private String _tempPuertosAudio;
        private String _randomTextPassword;

        /// <summary>
        /// `Init` reads and writes the controls, so `InitializeComponent` must run before it.
        /// </summary>
        public OpcionesFrm()
        {
            // If `InitializeComponent` or `Init` throws, the half-built form is disposed before
            // the exception propagates.
            Boolean inicializado = false;
            try
            {
                InitializeComponent();
                Init();
                inicializado = true;
            }
            finally
            {
                if (!inicializado)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Creates, nests and positions every control. Every literal text assigned here is replaced
        /// with a localized one in `CargarIdiomaActual`, which `Init` calls. Layout is suspended on
        /// each container while its children are added and resumed at the end. Both password boxes
        /// mask their input with '#'.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._cboxIdioma = new ComboBox();
            this._gboxInterface = new GroupBox();
            this._chkAutoRun = new CheckBox();
            this._chkNoCerrar = new CheckBox();
            this._chkAreaNotificacion = new CheckBox();
            this._gboxIdioma = new GroupBox();
            this._gboxPassword = new GroupBox();
            this._chkPasswordEntrada = new CheckBox();
            this._lbPasswordRepetido = new Label();
            this._chkPasswordSalida = new CheckBox();
            this._chkPermitirVozSinPassword = new CheckBox();
            this._lbPassword = new Label();
            this._txPasswordRepetido = new TextBox();
            this._chkActivarPassword = new CheckBox();
            this._txPassword = new TextBox();
            this._btAceptar = new Button();
            this._btCancelar = new Button();
            this._errores = new ErrorProvider(this.components);
            this._gboxWorkspace = new GroupBox();
            this._btLimpiarWorkspace = new Button();
            this._btDispositivosPorUltimaConexion = new Button();
            this._chkGuardarWorkspace = new CheckBox();
            this.tabControl1 = new TabControl();
            this._tabGeneral = new TabPage();
            this._tabRed = new TabPage();
            this._gboxNombreServidor = new GroupBox();
            this._txNombreServidor = new TextBox();
            this._opNombreServidorPersonalizado = new RadioButton();
            this._opNombreServidorPorDefecto = new RadioButton();
            this._tabSeguridad = new TabPage();
            this._gboxInterface.SuspendLayout();
            this._gboxIdioma.SuspendLayout();
            this._gboxPassword.SuspendLayout();
            ((ISupportInitialize)(this._errores)).BeginInit();
            this._gboxWorkspace.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this._tabGeneral.SuspendLayout();
            this._tabRed.SuspendLayout();
            this._gboxNombreServidor.SuspendLayout();
            this._tabSeguridad.SuspendLayout();
            this.SuspendLayout();

            this._cboxIdioma.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboxIdioma.FormattingEnabled = true;
            this._cboxIdioma.Location = new Point(30, 28);
            this._cboxIdioma.Name = "_cboxIdioma";
            this._cboxIdioma.Size = new Size(172, 21);
            this._cboxIdioma.TabIndex = 0;

            this._gboxInterface.Controls.Add(this._chkAutoRun);
            this._gboxInterface.Controls.Add(this._chkNoCerrar);
            this._gboxInterface.Controls.Add(this._chkAreaNotificacion);
            this._gboxInterface.Location = new Point(6, 11);
            this._gboxInterface.Name = "_gboxInterface";
            this._gboxInterface.Size = new Size(234, 117);
            this._gboxInterface.TabIndex = 2;
            this._gboxInterface.TabStop = false;
            this._gboxInterface.Text = "_INTERFACE_";

            this._chkAutoRun.AutoSize = true;
            this._chkAutoRun.Location = new Point(21, 90);
            this._chkAutoRun.Name = "_chkAutoRun";
            this._chkAutoRun.Size = new Size(98, 17);
            this._chkAutoRun.TabIndex = 2;
            this._chkAutoRun.Text = "_AUTO_RUN_";
            this._chkAutoRun.UseVisualStyleBackColor = true;

            this._chkNoCerrar.AutoSize = true;
            this._chkNoCerrar.Location = new Point(21, 60);
            this._chkNoCerrar.Name = "_chkNoCerrar";
            this._chkNoCerrar.Size = new Size(105, 17);
            this._chkNoCerrar.TabIndex = 1;
            this._chkNoCerrar.Text = "_NO_CERRAR_";
            this._chkNoCerrar.UseVisualStyleBackColor = true;

            this._chkAreaNotificacion.AutoSize = true;
            this._chkAreaNotificacion.Location = new Point(21, 28);
            this._chkAreaNotificacion.Name = "_chkAreaNotificacion";
            this._chkAreaNotificacion.Size = new Size(162, 17);
            this._chkAreaNotificacion.TabIndex = 0;
            this._chkAreaNotificacion.Text = "_AREA_NOTIFICACIONES_";
            this._chkAreaNotificacion.UseVisualStyleBackColor = true;

            this._gboxIdioma.Controls.Add(this._cboxIdioma);
            this._gboxIdioma.Location = new Point(246, 11);
            this._gboxIdioma.Name = "_gboxIdioma";
            this._gboxIdioma.Size = new Size(234, 68);
            this._gboxIdioma.TabIndex = 3;
            this._gboxIdioma.TabStop = false;
            this._gboxIdioma.Text = "_IDIOMA_";

            this._gboxPassword.Controls.Add(this._chkPasswordEntrada);
            this._gboxPassword.Controls.Add(this._lbPasswordRepetido);
            this._gboxPassword.Controls.Add(this._chkPasswordSalida);
            this._gboxPassword.Controls.Add(this._chkPermitirVozSinPassword);
            this._gboxPassword.Controls.Add(this._lbPassword);
            this._gboxPassword.Controls.Add(this._txPasswordRepetido);
            this._gboxPassword.Controls.Add(this._chkActivarPassword);
            this._gboxPassword.Controls.Add(this._txPassword);
            this._gboxPassword.Location = new Point(6, 16);
            this._gboxPassword.Name = "_gboxPassword";
            this._gboxPassword.Size = new Size(227, 190);
            this._gboxPassword.TabIndex = 4;
            this._gboxPassword.TabStop = false;

            this._chkPasswordEntrada.AutoSize = true;
            this._chkPasswordEntrada.Location = new Point(12, 116);
            this._chkPasswordEntrada.Name = "_chkPasswordEntrada";
            this._chkPasswordEntrada.Size = new Size(148, 17);
            this._chkPasswordEntrada.TabIndex = 6;
            this._chkPasswordEntrada.Text = "_PEDIR_AL_ENTRADA_";
            this._chkPasswordEntrada.UseVisualStyleBackColor = true;

            this._lbPasswordRepetido.AutoSize = true;
            this._lbPasswordRepetido.Location = new Point(9, 74);
            this._lbPasswordRepetido.Name = "_lbPasswordRepetido";
            this._lbPasswordRepetido.Size = new Size(135, 13);
            this._lbPasswordRepetido.TabIndex = 5;
            this._lbPasswordRepetido.Text = "_REPETIR_PASSWORD_";

            this._chkPasswordSalida.AutoSize = true;
            this._chkPasswordSalida.Location = new Point(12, 141);
            this._chkPasswordSalida.Name = "_chkPasswordSalida";
            this._chkPasswordSalida.Size = new Size(127, 17);
            this._chkPasswordSalida.TabIndex = 2;
            this._chkPasswordSalida.Text = "_PEDIR_AL_SALIR_";
            this._chkPasswordSalida.UseVisualStyleBackColor = true;

            this._chkPermitirVozSinPassword.AutoSize = true;
            this._chkPermitirVozSinPassword.Location = new Point(12, 166);
            this._chkPermitirVozSinPassword.Name = "_chkPermitirVozSinPassword";
            this._chkPermitirVozSinPassword.Size = new Size(118, 17);
            this._chkPermitirVozSinPassword.TabIndex = 3;
            this._chkPermitirVozSinPassword.Text = "_PERMITIR_VOZ_";
            this._chkPermitirVozSinPassword.UseVisualStyleBackColor = true;

            this._lbPassword.AutoSize = true;
            this._lbPassword.Location = new Point(9, 26);
            this._lbPassword.Name = "_lbPassword";
            this._lbPassword.Size = new Size(82, 13);
            this._lbPassword.TabIndex = 4;
            this._lbPassword.Text = "_PASSWORD_";

            this._txPasswordRepetido.Location = new Point(12, 90);
            this._txPasswordRepetido.Name = "_txPasswordRepetido";
            this._txPasswordRepetido.PasswordChar = '#';
            this._txPasswordRepetido.Size = new Size(180, 20);
            this._txPasswordRepetido.TabIndex = 3;

            this._chkActivarPassword.AutoSize = true;
            this._chkActivarPassword.Location = new Point(12, 0);
            this._chkActivarPassword.Name = "_chkActivarPassword";
            this._chkActivarPassword.Size = new Size(84, 17);
            this._chkActivarPassword.TabIndex = 1;
            this._chkActivarPassword.Text = "_ACTIVAR_";
            this._chkActivarPassword.UseVisualStyleBackColor = true;

            this._txPassword.Location = new Point(12, 42);
            this._txPassword.Name = "_txPassword";
            this._txPassword.PasswordChar = '#';
            this._txPassword.Size = new Size(180, 20);
            this._txPassword.TabIndex = 0;

            this._btAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btAceptar.Location = new Point(353, 256);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new Size(75, 23);
            this._btAceptar.TabIndex = 5;
            this._btAceptar.Text = "_ACEPTAR_";
            this._btAceptar.UseVisualStyleBackColor = true;

            this._btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btCancelar.Location = new Point(434, 256);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new Size(75, 23);
            this._btCancelar.TabIndex = 6;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;

            this._errores.ContainerControl = this;

            this._gboxWorkspace.Controls.Add(this._btLimpiarWorkspace);
            this._gboxWorkspace.Controls.Add(this._chkGuardarWorkspace);
            this._gboxWorkspace.Location = new Point(8, 134);
            this._gboxWorkspace.Name = "_gboxWorkspace";
            this._gboxWorkspace.Size = new Size(475, 68);
            this._gboxWorkspace.TabIndex = 7;
            this._gboxWorkspace.TabStop = false;
            this._gboxWorkspace.Text = "_ESPACIO_TRABAJO_";

            this._btLimpiarWorkspace.Location = new Point(329, 17);
            this._btLimpiarWorkspace.Name = "_btLimpiarWorkspace";
            this._btLimpiarWorkspace.Size = new Size(130, 43);
            this._btLimpiarWorkspace.TabIndex = 1;
            this._btLimpiarWorkspace.Text = "_LIMPIAR_";
            this._btLimpiarWorkspace.UseVisualStyleBackColor = true;

            this._chkGuardarWorkspace.AutoSize = true;
            this._chkGuardarWorkspace.Location = new Point(21, 31);
            this._chkGuardarWorkspace.Name = "_chkGuardarWorkspace";
            this._chkGuardarWorkspace.Size = new Size(330, 17);
            this._chkGuardarWorkspace.TabIndex = 0;
            this._chkGuardarWorkspace.Text = "_GUARDAR_DISTRIBUCION_DE_VENTANAS_AL_CERRAR_";
            this._chkGuardarWorkspace.UseVisualStyleBackColor = true;

            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this._tabGeneral);
            this.tabControl1.Controls.Add(this._tabRed);
            this.tabControl1.Controls.Add(this._tabSeguridad);
            this.tabControl1.Location = new Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(497, 238);
            this.tabControl1.TabIndex = 8;

            this._tabGeneral.Controls.Add(this._gboxInterface);
            this._tabGeneral.Controls.Add(this._gboxWorkspace);
            this._tabGeneral.Controls.Add(this._gboxIdioma);
            this._tabGeneral.Controls.Add(this._btDispositivosPorUltimaConexion);

            this._btDispositivosPorUltimaConexion.Location = new Point(246, 88);
            this._btDispositivosPorUltimaConexion.Name = "_btDispositivosPorUltimaConexion";
            this._btDispositivosPorUltimaConexion.Size = new Size(234, 35);
            this._btDispositivosPorUltimaConexion.UseVisualStyleBackColor = true;
            this._tabGeneral.Location = new Point(4, 22);
            this._tabGeneral.Name = "_tabGeneral";
            this._tabGeneral.Padding = new Padding(3);
            this._tabGeneral.Size = new Size(489, 212);
            this._tabGeneral.TabIndex = 0;
            this._tabGeneral.Text = "_GENERAL_";
            this._tabGeneral.UseVisualStyleBackColor = true;

            this._tabRed.Controls.Add(this._gboxNombreServidor);
            this._tabRed.Location = new Point(4, 22);
            this._tabRed.Name = "_tabRed";
            this._tabRed.Padding = new Padding(3);
            this._tabRed.Size = new Size(489, 212);
            this._tabRed.TabIndex = 2;
            this._tabRed.Text = "_RED_";
            this._tabRed.UseVisualStyleBackColor = true;

            this._gboxNombreServidor.Controls.Add(this._txNombreServidor);
            this._gboxNombreServidor.Controls.Add(this._opNombreServidorPersonalizado);
            this._gboxNombreServidor.Controls.Add(this._opNombreServidorPorDefecto);
            this._gboxNombreServidor.Location = new Point(6, 15);
            this._gboxNombreServidor.Name = "_gboxNombreServidor";
            this._gboxNombreServidor.Size = new Size(464, 100);
            this._gboxNombreServidor.TabIndex = 0;
            this._gboxNombreServidor.TabStop = false;
            this._gboxNombreServidor.Text = "_NOMBRE_DEL_SERVIDOR_";

            this._txNombreServidor.Location = new Point(177, 62);
            this._txNombreServidor.Name = "_txNombreServidor";
            this._txNombreServidor.Size = new Size(197, 20);
            this._txNombreServidor.TabIndex = 3;

            this._opNombreServidorPersonalizado.AutoSize = true;
            this._opNombreServidorPersonalizado.Location = new Point(17, 63);
            this._opNombreServidorPersonalizado.Name = "_opNombreServidorPersonalizado";
            this._opNombreServidorPersonalizado.Size = new Size(128, 17);
            this._opNombreServidorPersonalizado.TabIndex = 1;
            this._opNombreServidorPersonalizado.TabStop = true;
            this._opNombreServidorPersonalizado.Text = "_PERSONALIZADO_";
            this._opNombreServidorPersonalizado.UseVisualStyleBackColor = true;

            this._opNombreServidorPorDefecto.AutoSize = true;
            this._opNombreServidorPorDefecto.Location = new Point(17, 28);
            this._opNombreServidorPorDefecto.Name = "_opNombreServidorPorDefecto";
            this._opNombreServidorPorDefecto.Size = new Size(222, 17);
            this._opNombreServidorPorDefecto.TabIndex = 0;
            this._opNombreServidorPorDefecto.TabStop = true;
            this._opNombreServidorPorDefecto.Text = "_POR_DEFECTO_(NOMBRE_EQUIPO)_";
            this._opNombreServidorPorDefecto.UseVisualStyleBackColor = true;

            this._tabSeguridad.Controls.Add(this._gboxPassword);
            this._tabSeguridad.Location = new Point(4, 22);
            this._tabSeguridad.Name = "_tabSeguridad";
            this._tabSeguridad.Padding = new Padding(3);
            this._tabSeguridad.Size = new Size(489, 212);
            this._tabSeguridad.TabIndex = 1;
            this._tabSeguridad.Text = "_SEGURIDAD_";
            this._tabSeguridad.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(521, 291);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this._btCancelar);
            this.Controls.Add(this._btAceptar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpcionesFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "OpcionesFrm";
            this._gboxInterface.ResumeLayout(false);
            this._gboxInterface.PerformLayout();
            this._gboxIdioma.ResumeLayout(false);
            this._gboxPassword.ResumeLayout(false);
            this._gboxPassword.PerformLayout();
            ((ISupportInitialize)(this._errores)).EndInit();
            this._gboxWorkspace.ResumeLayout(false);
            this._gboxWorkspace.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this._tabGeneral.ResumeLayout(false);
            this._tabRed.ResumeLayout(false);
            this._gboxNombreServidor.ResumeLayout(false);
            this._gboxNombreServidor.PerformLayout();
            this._tabSeguridad.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True once the workspace was reset in this dialog. The caller reads it after the dialog
        /// closes.
        /// </summary>
        public Boolean LimpiarAlSalir
        {
            get { return _limpiarAlSalir; }
        }

        private void Init()
        {
            // The dialog reports Cancel unless the OK path in `_btAceptar_Click` changes it.
            DialogResult = DialogResult.Cancel;
            ShowInTaskbar = false;
            // `LimpiarAlSalir` starts false each time the dialog is built. Only
            // `_btLimpiarWorkspace_Click` sets it.
            this._limpiarAlSalir = false;

            // Handlers are attached before `SettingsAFormulario` runs, so its assignments fire
            // them. The password flag sequence there depends on this.
            this._btAceptar.Click += this._btAceptar_Click;
            this._btCancelar.Click += this._btCancelar_Click;
            this._btLimpiarWorkspace.Click += this._btLimpiarWorkspace_Click;
            this._btDispositivosPorUltimaConexion.Click += this._btDispositivosPorUltimaConexion_Click;
            this._chkActivarPassword.CheckedChanged += this._chkActivarPassword_CheckedChanged;
            this._txPassword.TextChanged += this._txPassword_TextChanged;
            // Both password boxes share one handler because the unchanged test needs the text of
            // both.
            this._txPasswordRepetido.TextChanged += this._txPassword_TextChanged;
            this._opNombreServidorPorDefecto.CheckedChanged += this._opNombreServidorPorDefecto_CheckedChanged;
            
            // Limits a custom server name to 32 characters.
            _txNombreServidor.MaxLength = 32;
            // Loaded once. This copy stays untouched while the user edits, so accept has something
            // to compare against.
            this._configActual = new AppSettingManager().CargarDatos();

            // Localizes the control texts before the language list is built. The list items get
            // their own texts from the `opcionesfrm.cboxidioma` prefix below.
            this.CargarIdiomaActual();

            AppResourceManager resmgr = new AppResourceManager();
            resmgr.BeginPrefix("opcionesfrm.cboxidioma");
            ItemIdioma instanceEs = new ItemIdioma();
            instanceEs.Texto = resmgr.GetString("itemespanol.text");
            // `Valor` is compared with `AppSettings.Cultura` when loading and stored back on
            // accept, so these codes must match the stored culture values.
            instanceEs.Valor = "es";
            ItemIdioma instance3 = new ItemIdioma();
            instance3.Texto = resmgr.GetString("itemfrances.text");
            instance3.Valor = "fr";
            ItemIdioma instance2 = new ItemIdioma();
            instance2.Texto = resmgr.GetString("itemingles.text");
            instance2.Valor = "en";
            ItemIdioma instance3a = new ItemIdioma();
            instance3a.Texto = resmgr.GetString("itemportugues.text");
            instance3a.Valor = "pt";
            ItemIdioma instance2a = new ItemIdioma();
            instance2a.Texto = resmgr.GetString("itempolaco.text");
            instance2a.Valor = "pl";
            resmgr.EndPrefix();
            // The array order, not the creation order, sets the list order: es, en, pt, fr, pl.
            // Index 0, Spanish, is the fallback when the saved culture is not listed.
            ItemIdioma[] arrOfIdiomas = new ItemIdioma[] { instanceEs, instance2, instance3a, instance3, instance2a };
            this._cboxIdioma.Items.AddRange(arrOfIdiomas);
            // `DisplayMember` makes the list show each item's `Texto`. Elsewhere the code reads
            // `Valor` by casting the selected item.
            this._cboxIdioma.ValueMember = "Valor";
            this._cboxIdioma.DisplayMember = "Texto";

            // A random 10-character value taken from a new GUID. It fills both password boxes
            // whenever a password is already set, so the stored password is never shown.
            // `_txPassword_TextChanged` treats any text other than this value as a password edit.
            this._randomTextPassword = Guid.NewGuid().ToString().Substring(0, 10);

            // Runs after the placeholder is created, because `SettingsAFormulario` writes it into
            // the password boxes.
            this.SettingsAFormulario(this._configActual);
            // Reset is offered only when there is a stored workspace to clear.
            if (new WorkspaceManager().EstaVacio())
                this._btLimpiarWorkspace.Enabled = false;
            else
                this._btLimpiarWorkspace.Enabled = true;

            // Syncs the name box's enabled state with the radio buttons set in
            // `SettingsAFormulario`.
            this.OnCambioOpcionesNombreServidor();

        }

        /// <summary>
        /// Copies settings into the controls. The password boxes are cleared first, and the
        /// dependent checkboxes take saved values only when protection is on. The placeholder text
        /// goes in last, and the stored password itself is not written to any control here.
        /// </summary>
        private void SettingsAFormulario(AppSettings sets)
        {
            // The index search further down sets `SelectedIndex` in every case, so the final
            // selection does not depend on this line.
            this._cboxIdioma.SelectedValue = sets.Cultura;

            this._chkNoCerrar.Checked = sets.MinimizarNoCerrar;
            this._chkAreaNotificacion.Checked = sets.MinimizarAreaNotificaciones;
            this._chkActivarPassword.Checked = sets.PasswordActivado;
            this._chkGuardarWorkspace.Checked = sets.GuardarWorkspace;
            this._chkAutoRun.Checked = sets.AutoRun;

            if (sets.PasswordActivado)
            {
                this._txPassword.Text = "";
                this._txPasswordRepetido.Text = this._txPassword.Text;
                this._chkPasswordSalida.Checked = sets.PasswordSalida;
                this._chkPasswordEntrada.Checked = sets.PasswordEntrada;
                this._chkPermitirVozSinPassword.Checked = sets.PermitirVoipSinPassword;
            }
            else
            {
                // With protection off, the dependent checkboxes are unchecked.
                // `OnCambioActivarPassword` below also disables them.
                this._txPassword.Text = String.Empty;
                this._chkPasswordSalida.Checked = false;
                this._chkPasswordEntrada.Checked = false;
                this._chkPermitirVozSinPassword.Checked = false;
            }

            // Clearing the boxes above fires `TextChanged` and sets this flag to true. It is reset
            // here so that loading the form does not count as a change attempt.
            this._intentoCambioPassword = false;
            // Called directly because setting `Checked` raises `CheckedChanged` only when the
            // value changes. For a saved false on a new form no event fires, and this call still
            // disables the password controls. With the checkbox matching the saved state, the XOR
            // leaves the flag false.
            this.OnCambioActivarPassword();

            // A linear search by `Valor`. An unknown or null culture leaves `iter` equal to
            // `Count`, which selects the first item.
            Int32 iter = 0;
            while (iter < this._cboxIdioma.Items.Count
                && ((ItemIdioma)this._cboxIdioma.Items[iter]).Valor != sets.Cultura)
            {
                iter = iter + 1;
            }

            // Example: a saved culture of "pt" stops the loop at 2 and selects Portuguese. A saved
            // "de" runs the loop to 5, which equals `Count`, so index 0 is used.
            if (iter < this._cboxIdioma.Items.Count)
            {
                this._cboxIdioma.SelectedIndex = iter;
            }
            else
            {
                this._cboxIdioma.SelectedIndex = 0;
            }
            // A non-empty saved name means a custom name. An empty or null one selects the
            // default, which matches how `FormularioASettings` stores the default as an empty
            // string.
            if (!String.IsNullOrEmpty(sets.NombreServidor))
            {
                this._opNombreServidorPersonalizado.Checked = true;
                this._txNombreServidor.Text = sets.NombreServidor;
            }
            else
            {
                this._opNombreServidorPorDefecto.Checked = true;
            }

            // This must run last. Each assignment fires `TextChanged`. After the first one, only
            // `_txPassword` matches the placeholder, so the flag becomes true. After the second,
            // both boxes match and the flag goes back to false.
            if (sets.PasswordActivado)
            {
                this._txPassword.Text = _randomTextPassword;
                this._txPasswordRepetido.Text = _randomTextPassword;
            }
        }

        /// <summary>
        /// Builds the settings the user would save from the controls. It does no validation.
        /// Mismatched or empty passwords are caught afterwards by `_btAceptar_Click`.
        /// </summary>
        private AppSettings FormularioASettings()
        {
            // Loads a fresh copy rather than building an empty one. Settings this form does not
            // show keep their stored values, and `CompareTo` against `_configActual` can report no
            // change.
            AppSettings configNuevo = new AppSettingManager().CargarDatos();

            // `SelectedItem` is set at this point because `SettingsAFormulario` always assigns an
            // index and the DropDownList style does not let the user clear it.
            configNuevo.Cultura = ((ItemIdioma)this._cboxIdioma.SelectedItem).Valor;

            configNuevo.MinimizarNoCerrar = _chkNoCerrar.Checked;
            configNuevo.MinimizarAreaNotificaciones = _chkAreaNotificacion.Checked;
            configNuevo.PasswordActivado = _chkActivarPassword.Checked;
            configNuevo.GuardarWorkspace = _chkGuardarWorkspace.Checked;
            configNuevo.AutoRun = _chkAutoRun.Checked;

            if (configNuevo.PasswordActivado)
            {
                String password;
                // Without an edit the boxes hold only the placeholder, so the stored password is
                // kept instead of the box text.
                if (_intentoCambioPassword)
                    password = this._txPassword.Text;
                else
                    password = this._configActual.Password;

                configNuevo.Password = password;
                configNuevo.PasswordSalida = _chkPasswordSalida.Checked;
                configNuevo.PermitirVoipSinPassword = _chkPermitirVozSinPassword.Checked;
                configNuevo.PasswordEntrada = _chkPasswordEntrada.Checked;
            }
            else
            {
                // Turning protection off clears the stored password as well as the related flags.
                configNuevo.Password = String.Empty;
                configNuevo.PasswordSalida = false;
                // With protection off, voice is always allowed without a password.
                configNuevo.PermitirVoipSinPassword = true;
                configNuevo.PasswordEntrada = false;
            }
            // servidor
            if (this._opNombreServidorPorDefecto.Checked)
                configNuevo.NombreServidor = "";
            else
                configNuevo.NombreServidor = this._txNombreServidor.Text;


            return configNuevo;
        }
        
        /// <summary>
        /// Asks for the current password. Returns null on cancel or on blank or whitespace input,
        /// otherwise the typed text.
        /// </summary>
        private String PasswordPorDialogo()
        {
            PasswordInput dialogPassword = new PasswordInput();
            AppResourceManager resMgr = new AppResourceManager();
            
            string _password;
            String _title = resMgr.GetString("opcionesFrm.PasswordInput.confirmar.title");
            _password = resMgr.GetString("opcionesFrm.PasswordInput.confirmar.text");
            // The prompt text is read into `_password` and passed as the dialog message. The typed
            // value comes back through `dialogPassword.Password`.
            if (dialogPassword.ShowDialog(_title, _password) == DialogResult.OK)
            {
                if (String.IsNullOrWhiteSpace(dialogPassword.Password))
                    return null;
                else
                    return dialogPassword.Password;
            }
            else
                return null;
            
        }

        /// <summary>
        /// Enables the password controls only while protection is checked. It also recomputes
        /// whether this counts as a password change.
        /// </summary>
        private void OnCambioActivarPassword()
        {
            bool password = this._chkActivarPassword.Checked;

            // Disabled controls keep their contents. `FormularioASettings` ignores them while
            // protection is off.
            this._txPassword.Enabled = password;
            this._txPasswordRepetido.Enabled = password;
            this._chkPasswordSalida.Enabled = password;
            this._chkPasswordEntrada.Enabled = password;
            this._chkPermitirVozSinPassword.Enabled = password;

            // The XOR is true only when the checkbox differs from the saved state. For example,
            // saved true and checked false means the password is being turned off. This overwrites
            // any flag set by typing, so toggling the checkbox back to its saved state discards a
            // pending edit.
            this._intentoCambioPassword = this._configActual.PasswordActivado ^ this._chkActivarPassword.Checked;
        }

        /// <summary>
        /// Only the enabled state changes. Any text already in the name box is kept, and
        /// `FormularioASettings` ignores it while the default option is checked.
        /// </summary>
        private void OnCambioOpcionesNombreServidor()
        {
            Boolean customServInput = !this._opNombreServidorPorDefecto.Checked;

            this._txNombreServidor.Enabled = customServInput;
        }

        private Boolean ValidarDatos()
        {
            AppResourceManager resm = new AppResourceManager();

            return true;
        }

        /// <summary>
        /// Accepts a comma-separated list of single ports or ranges. For example, "80, 1000-1010"
        /// is valid. Each entry splits on '-' into one or two parts, and each part must convert to
        /// a `UInt16` (0 to 65535), so "70000" fails. Empty input, or input made only of commas,
        /// returns false. Because empty entries are removed, "80-" counts as the single port 80.
        /// </summary>
        private Boolean CheckFormatoPuertos(String cadena)
        {
            Int32 i;

            // `cadena` must not be null, because reading `Length` on null throws.
            if (cadena.Length == 0)
                return false;

            String[] vec;
            String[] rangos = cadena.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Int32 numRangos = rangos.Length;
            if (numRangos == 0)
                return false;

            List<String> puertosSueltos = new List<String>();


            i = 0;
            if (0 < numRangos)
                do
                {
                    String rango = rangos[i].Trim();
                    // An entry made only of spaces trims to empty, splits into no parts and fails.
                    // So "80,,90" passes, but "80, ,90" returns false. "1-2-3" gives three parts
                    // and fails too.
                    vec = rango.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    Int32 tam = vec.Length;
                    if (!(tam < 1 || tam > 2))
                    {
                        Int32 j = 0;
                        if (0 < tam)
                            do
                            {
                                // Parts are collected here without parsing. The second loop checks
                                // all of them.
                                puertosSueltos.Add(vec[j]);
                                j = j + 1;
                            }
                            while (j < vec.Length)
                                ;

                        i = i + 1;
                        continue;
                    }
                    else
                        return false;
                }
                while (i < rangos.Length)
                    ;

            i = 0;
            while (i < puertosSueltos.Count)
            {
                try
                {
                    // `Convert.ToUInt16` parses with the current culture and allows surrounding
                    // whitespace, so "80 - 90" passes through the parts "80 " and " 90". A
                    // non-number throws a format error and a value over 65535 throws an overflow
                    // error, and either one ends the check with false. The parsed value itself is
                    // discarded.
                    UInt16 puerto = Convert.ToUInt16(puertosSueltos[i]);
                }
                catch (Exception)
                {
                    return false;
                }

                i = i + 1;

            }

            return true;
        }
        
        /// <summary>
        /// Accept handler. It leaves the dialog open on a password mismatch, a blank password or a
        /// failed confirmation of the current password.
        /// </summary>
        private void _btAceptar_Click(Object sender, EventArgs e)
        {
            String msg = String.Empty;
            
            if (ValidarDatos())
            {
                Boolean passwordCambiada;
                passwordCambiada = false;

                // Reads the controls into a new settings object. The no-change test and the save
                // both use it.
                AppSettings configNuevo = this.FormularioASettings();
                
                AppResourceManager resMgr = new AppResourceManager();

                // With nothing changed, the form closes. `DialogResult` stays Cancel, as set in
                // `Init`.
                if (configNuevo.CompareTo(_configActual) == 0)
                    this.Close();
                else
                {
                    // Example: protection was saved on and the checkbox is now unchecked. The XOR
                    // makes the flag true, the match checks are skipped, and the user must confirm
                    // the current password before `DisableAuth` runs.
                    if (this._intentoCambioPassword)
                    {
                        // Example: protection was saved off, the checkbox is now checked, and
                        // "abc" is typed in both boxes. The texts match and are not blank, so
                        // `passwordCambiada` becomes true at once and `EnableAuth("abc")` runs
                        // after the save.
                        if (_chkActivarPassword.Checked)
                        {
                            // The empty check runs second, so its message wins when both apply. An
                            // empty `msg` passed to `SetError` clears any earlier error icon.
                            if (String.Compare(_txPassword.Text, _txPasswordRepetido.Text) != 0)
                                msg = resMgr.GetString("opcionesFrm.Error.PasswordNoCoincide.text");

                            if (String.IsNullOrWhiteSpace(_txPassword.Text))
                                msg = resMgr.GetString("opcionesFrm.Error.PasswordVacio.text");

                            _errores.SetError(_txPassword, msg);
                            if (!String.IsNullOrEmpty(msg))
                                return;

                            // Turning protection on from off needs no current password, because
                            // none is stored. Changing the password or turning protection off
                            // falls through to the confirmation dialog.
                            if (!_configActual.PasswordActivado)
                                passwordCambiada = true;
                        }

                        if (!passwordCambiada)
                        {
                            String passwordActual = PasswordPorDialogo();
                            // `PasswordPorDialogo` returns null when the dialog is cancelled or
                            // the input is blank. Both cases reject the save, and so does a
                            // mismatch.
                            if (passwordActual == null || String.Compare(passwordActual, _configActual.Password) != 0)
                            {
                                MessageBox.Show(this, resMgr.GetString("opcionesFrm.MessageBox.errorPasswordAnterior.text"),
                                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            else
                                passwordCambiada = true;
                        }

                    }


                    // Settings are saved before the auth service is updated. If the service call
                    // throws, the new settings are already stored.
                    new AppSettingManager().GuardarDatos(configNuevo);

                    // When only settings unrelated to the password changed, this stays false and
                    // the auth service is not called.
                    if (passwordCambiada)
                    {
                        IAuthConfiguration servicioAuthConfig = AoComponents.ServiceLocator.Instancia().Resolve<IAuthConfiguration>();

                        // `_txPassword.Text` holds the new password here. With protection checked
                        // and a change in progress, it passed the match and blank checks above.
                        if (configNuevo.PasswordActivado)
                            servicioAuthConfig.EnableAuth(_txPassword.Text);
                        else
                            servicioAuthConfig.DisableAuth();
                    }

                    // OK is set only after a successful save. Every other exit leaves the Cancel
                    // set in `Init`.
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Closes without saving. `DialogResult` is still the Cancel set in `Init`.
        /// </summary>
        private void _btCancelar_Click(Object sender, EventArgs e)
        {
            this.Close();
        }

        private void _chkActivarPassword_CheckedChanged(Object sender, EventArgs e)
        {
            this.OnCambioActivarPassword();
        }

        private void _txPassword_TextChanged(Object sender, EventArgs e)
        {

            // Only when both boxes still hold the untouched placeholder is the password treated as
            // unchanged. Editing either box, even back to the same text, marks a change.
            if (String.Compare(_txPassword.Text, _randomTextPassword) == 0
                && String.Compare(_txPasswordRepetido.Text, _randomTextPassword) == 0)
            {
                this._intentoCambioPassword = false;
            }
            else
                this._intentoCambioPassword = true;


        }

        /// <summary>
        /// Resets the workspace at once, even if the dialog is later cancelled. It also records
        /// this in `LimpiarAlSalir` for the caller and disables the button so the reset runs only
        /// once per dialog.
        /// </summary>
        private void _btLimpiarWorkspace_Click(Object sender, EventArgs e)
        {
            new WorkspaceManager().Reset();
            this._limpiarAlSalir = true;
            this._btLimpiarWorkspace.Enabled = false;
        }

        /// <summary>
        /// Raised both when the default option is checked and when it is unchecked, so selecting
        /// either radio button updates the name box.
        /// </summary>
        private void _opNombreServidorPorDefecto_CheckedChanged(object sender, EventArgs e)
        {
            this.OnCambioOpcionesNombreServidor();
        }

        private void _btDispositivosPorUltimaConexion_Click(object sender, EventArgs e)
        {
            // Opens the maintenance dialog modally, with this form as owner. Nothing is read back
            // from it.
            MantenimientoFrm dialogo = new MantenimientoFrm();

            dialogo.ShowDialog(this);
        }

        #region Implementacion de ICulturizable

        /// <summary>
        /// Método implementacion de la interface <see cref="ICulturizable"/>
        /// Realiza una internacionalización de los textos de los controles que
        /// componen el formulario en el que se invoca.
        /// </summary>
        public virtual void CargarIdiomaActual()
        {

            // recursos
            AppResourceManager resMgr = new AppResourceManager();
            // Keys below are read relative to `opcionesFrm` until `EndPrefix` is called.
            resMgr.BeginPrefix("opcionesFrm");

            this.Text = resMgr.GetString("text");

            _tabGeneral.Text = resMgr.GetString("_tabGeneral.text");
            _tabRed.Text = resMgr.GetString("_tabRed.Text");
            _tabSeguridad.Text = resMgr.GetString("_tabSeguridad.text");
            _gboxNombreServidor.Text = resMgr.GetString("_gboxNombreServidor.Text");
            // The machine name is passed into the resource string so the default option shows the
            // name that will be used.
            _opNombreServidorPorDefecto.Text = resMgr.GetString("_opNombreServidorPorDefecto.Text", Environment.MachineName);
            _opNombreServidorPersonalizado.Text = resMgr.GetString("_opNombreServidorPersonalizado.text");
            _lbPassword.Text = resMgr.GetString("_lbPassword.text");
            _lbPasswordRepetido.Text = resMgr.GetString("_lbPasswordRepetido.text");

            _gboxInterface.Text = resMgr.GetString("_gboxInterface.text");
            _gboxIdioma.Text = resMgr.GetString("_gboxIdioma.text");
            _chkAreaNotificacion.Text = resMgr.GetString("_chkAreaNotificacion.text");
            _chkNoCerrar.Text = resMgr.GetString("_chkNoCerrar.text");
            _chkPasswordSalida.Text = resMgr.GetString("_chkPasswordSalida.text");
            _chkGuardarWorkspace.Text = resMgr.GetString("_chkGuardarWorkspace.Text");
            _chkAutoRun.Text = resMgr.GetString("_chkAutoRun.Text");
            _chkPasswordEntrada.Text = resMgr.GetString("_chkPasswordEntrada.text");
            _chkPermitirVozSinPassword.Text = resMgr.GetString("_chkPermitirVozSinPassword.text");
            _gboxWorkspace.Text = resMgr.GetString("_gboxWorkspace.text");
            _btLimpiarWorkspace.Text = resMgr.GetString("_btLimpiarWorkspace.text");
            // A separate manager with no prefix reads this key as written, outside the
            // `opcionesFrm` prefix active on `resMgr`.
            _btDispositivosPorUltimaConexion.Text = new AppResourceManager().GetString("mantenimientofrm.text");


            // `common` holds shared labels. The prefix must be switched so these keys are not
            // looked up under `opcionesFrm`.
            resMgr.EndPrefix();
            resMgr.BeginPrefix("common");

            // controles comunes
            _chkActivarPassword.Text = resMgr.GetString("activado");

            _btAceptar.Text = resMgr.GetString("aceptar");
            _btCancelar.Text = resMgr.GetString("cancelar");

            // Closes the `common` prefix opened above. Each `BeginPrefix` in this method is paired
            // with an `EndPrefix`.
            resMgr.EndPrefix();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Limpiamos los recursos que estuviéramos usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Disposes components such as the `ErrorProvider` before the base form. `finally`
            // ensures the base dispose runs even if that throws.
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                        this.components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }

        #endregion

        /// <summary>
        /// Combo box entry. `Texto` is displayed and `Valor` is the culture code stored in
        /// settings.
        /// </summary>
        private class ItemIdioma
        {
            public String Texto { get; set; }

            public String Valor { get; set; }
        }
    }
}
