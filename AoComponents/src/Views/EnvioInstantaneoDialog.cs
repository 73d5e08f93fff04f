/*
 * Implements a dialog that sends one audio file as an instant message to a chosen set of devices.
 * The file comes from the embedded audio picker or from a history entry. The device list is filled
 * either by PrepararDispositivos or by the add/remove selector, and each entry carries the audio
 * flag and the relay outputs found for that device. Every change to the file or the devices
 * re-evaluates whether Send is enabled. Send passes the built actions, quality, volume flag and
 * volume to the instant-message manager, then reports full or partial failure. After that call
 * returns without an exception, it records the file in history, persists the general-volume
 * settings and closes.
 */
namespace AoComponents.Views {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using AoComponents.Helpers;
  using AoComponents.Model;
  using AoComponents.Model.Devices;
  using AoComponents.Properties;
  using AoComponents.Services;
  using AoComponents.UI;
  using AoComponents.UI.Legacy;
  using ZenteTo.Providers;
  using TelveRel;
  using Evbeto.AIP;
  using Evbeto.AIP.Helpers;
  using Evbeto.AIP.IO;
  using Evbeto.AIP.IO.Sensors;
  using Evbeto.AIP.Services;
  using System.ComponentModel;
  using System.IO;
  using System.Windows.Forms;

  public class EnvioInstantaneoDialog : DialogBase {

    /// <summary>
    /// Settings keys under which the general-volume flag and value persist between openings of the
    /// dialog; both are read on Load and written after a send.
    /// </summary>
    private const string TieneVolumenGeneralSettingKey = "envioInsantaneofrm_tiene_vol_general";
    private const string ValorVolumenGeneralSettingKey = "envioInstantaneofrm_valor_vol_general";
    private readonly Evbeto.AIP.Services.IInstantaneosManager _instantaneosManager;
    private readonly Services.IRepositorioDispositivos _repoDispositivos;

    /// <summary>
    /// Resolved from the service locator on every access rather than cached, as are HistoryStore
    /// and Settings below.
    /// </summary>
    private Services.ISensorNameProvider SensorNameProvider => AoComponents.ServiceLocator.Instancia().Resolve<Services.ISensorNameProvider>();

    private AudioPicker _apArchivo;

    private string _pathArchivo;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox _gboxDispositivos;
    private System.Windows.Forms.Button _btEnviar;
    private System.Windows.Forms.Button _btSalir;
    private System.Windows.Forms.Button _btConfigurarDispositivos;
    private System.Windows.Forms.ToolTip _ttip;
    private System.Windows.Forms.Panel _panelSeleccionArchivo;
    private System.Windows.Forms.GroupBox _gboxVolumenGeneral;
    private System.Windows.Forms.GroupBox _gboxHistorial;
    private System.Windows.Forms.ListView _listaHistorial;
    private DorteVik.AoVolumenControl _volumenGeneral;
    private System.Windows.Forms.CheckBox _chkVolumenGeneral;
    private System.Windows.Forms.Label _lbCalidad;
    private System.Windows.Forms.ComboBox _cboxCalidad;
    private System.Windows.Forms.Label _lbValorVolumen;
    private System.Windows.Forms.Button _btLimpiarHistorial;
    private AoComponents.UI.AoConfiguradorDispositivos _configurador;

    /// <summary>
    /// Device sensor rows are fetched once, on the first device built, by blocking on the
    /// provider's task; later devices reuse the same array.
    /// </summary>
    private Lazy<ZenteTo.Models.DispositivoSensorRow[]> _cacheSensoresDispositivos = new Lazy<ZenteTo.Models.DispositivoSensorRow[]>(
        () => ServiceLocator.Instance.Resolve<IDispositivoSensoresProvider>().Get().Result.ToArray());


    /// <summary>
    /// Parameterless constructor builds only the layout: it sets no manager or repository and skips
    /// Init, so events are not wired and history is not loaded.
    /// </summary>
    public EnvioInstantaneoDialog() {
      this.InitializeComponent();
    }

    public EnvioInstantaneoDialog(Evbeto.AIP.Services.IInstantaneosManager instantaneosManager, Services.IRepositorioDispositivos repoDispositivos) {
      this.InitializeComponent();
      this._instantaneosManager = instantaneosManager;
      this._repoDispositivos = repoDispositivos;
      // Deferred to Load so the restored values are applied once the form is shown.
      this.Load += (_, __) => {
        // The value is stored as a float and truncated to int here, with a default of 50.
        this._volumenGeneral.Valor = (int)this.Settings.GetFloat(ValorVolumenGeneralSettingKey, 50);
        this.OnVolumenGeneralValorCambio();
        this._chkVolumenGeneral.Checked = this.Settings.GetBool(TieneVolumenGeneralSettingKey, false);
        // Called explicitly because setting Checked to the value it already has raises no
        // CheckedChanged, and the volume bar and label visibility would otherwise not follow it.
        this.OnVolumenGeneranCheckBoxCambio();
      };
      this.Init();
    }

    public Services.IHistoryStore HistoryStore => AoComponents.ServiceLocator.Instancia().Resolve<Services.IHistoryStore>();

    public Services.IApplicationSettings Settings => AoComponents.ServiceLocator.Instancia().Resolve<Services.IApplicationSettings>();

    public void NotificarAdvertenciaEnEnvio(string mensaje) {
      MessageBox.Show(mensaje, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    public void NotificarErrorEnEnvio(string mensaje) {
      MessageBox.Show(mensaje, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public void PrepararDispositivos(IEnumerable<string> macs) {
      // Replaces the whole list. Unknown MACs, disconnected devices and devices that cannot play
      // instant messages are dropped without notice.
      this._configurador.Dispositivos.Clear();
      foreach (var dev in macs.Select(mac => this._repoDispositivos.DispositivoByMac(mac)).Where(d => d != null && IsDeviceConnectedAndCanPlayMessages(d))) {
        this._configurador.Dispositivos.Add(this.DeviceWithAcctionsFromMac(dev));
      }
    }

    protected override void LoadCultureResources() {
      base.LoadCultureResources();
      this.Text = this.GetString("EnvioInstantaneoFrm.Text");
      this._gboxDispositivos.Text = this.GetString("EnvioInstantaneoFrm._gboxDispositivos.text");
      this._btEnviar.Text = this.GetString("EnvioInstantaneoFrm._btEnviar.text");
      this._ttip.SetToolTip(this._chkVolumenGeneral, this.GetString("EnvioInstantaneoFrm._chkVolumenGeneral.tooltip"));
      this._gboxHistorial.Text = this.GetString("EnvioInstantaneoFrm._gboxHistorial.text");
      this._gboxVolumenGeneral.Text = this.GetString("EnvioInstantaneoFrm._gboxVolumenGeneral.text");
      this._btLimpiarHistorial.Text = this.GetString("EnvioInstantaneoFrm._btLimpiarHistorial.text");
      this._btSalir.Text = this.GetString("common.salir");
      this._btConfigurarDispositivos.Text = this.GetString("common.annadirquitardispositivos");
      this._chkVolumenGeneral.Text = this.GetString("common.activado");
      this._lbCalidad.Text = this.GetString("common.calidad");
      // DataSource must be cleared before Items.Clear, since WinForms refuses to modify Items
      // while a data source is bound.
      this._cboxCalidad.DataSource = null;
      this._cboxCalidad.Items.Clear();
      this._cboxCalidad.DataSource = this.ResourceManager.GetBindableFromEnum<AudioQuality>().Get();
      this._cboxCalidad.ValueMember = "Value";
      this._cboxCalidad.DisplayMember = "Text";
      // Selects the second entry of the enum-bound list as the default quality.
      this._cboxCalidad.SelectedIndex = 1;
    }

    private void _apArchivo_ArchivoSeleccionado(object sender, EventArgs e) {
      this.OnCambioArchivoSeleccionado();
    }

    private void _apArchivo_ErrorArchivoAudio(object sender, EventArgs e) {
      this._pathArchivo = "";
    }

    private void _btEnviar_Click(object sender, EventArgs e) {
      // Does nothing while no valid file path has been taken from the picker.
      if (string.IsNullOrEmpty(this._pathArchivo)) {
        return;
      }
      var devices = this.AccionesFromConfigurador();
      // The message is named after the file without its extension, e.g. "alarma.wav" gives
      // "alarma".
      var nombreMensaje = Path.GetFileNameWithoutExtension(this._pathArchivo);
      try {
        var resultado = this._instantaneosManager.EnviarInstantaneo(
                            devices,
                            nombreMensaje,
                            this._pathArchivo,
                            (AudioQuality)this._cboxCalidad.SelectedValue,
                            this._chkVolumenGeneral.Checked,
                            Convert.ToInt32(this._volumenGeneral.Valor));
        // The result is compared with the device count. For example, 0 of 3 shows the all-failed
        // error and 2 of 3 shows the partial warning. In both cases execution continues to
        // history, settings and Close.
        if (resultado == 0) {
          this.NotificarErrorEnEnvio(this.GetString("envioinstantaneofrm.messagebox.errortodos.text"));
        } else if (resultado < devices.Length) {
          this.NotificarAdvertenciaEnEnvio(this.GetString("envioinstantaneofrm.messagebox.avisoalguno.text"));
        }
        this.ActualizarHistorial(this._apArchivo.Archivo);
        this.GuardarVolumenGeneralActual();
        this.Close();
      } catch (MaxMessagesException) {
        this.NotificarErrorEnEnvio(this.GetString("EnvioInstantaneoFrm.MessageBox.errorMaximoMensajes.text"));
      } catch (FormatFileException) {
        this.NotificarErrorEnEnvio(this.GetString("EnvioInstantaneoFrm.MessageBox.errorArchivoNoSoportado.text"));
      } catch (PortException) {
        this.NotificarErrorEnEnvio(this.GetString("EnvioInstantaneoFrm.MessageBox.errorNoHayPuertos.text"));
      } catch (FileNotFoundException) {
        this.NotificarErrorEnEnvio(this.GetString("errorNoHayArchivo.text"));
      }
    }

    private void _btIncluir_Click(object sender, EventArgs e) {
      // Same filter that PrepararDispositivos applies, so the selector offers only connected
      // devices able to play instant messages.
      Func<Dispositivo, bool> filtro = IsDeviceConnectedAndCanPlayMessages;

      using (var dialogo = AoComponents.ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino()) {
        dialogo.FiltroUsuario = filtro;
        dialogo.MacsSeleccionadas = this._configurador.Dispositivos.Select(d => d.MAC).ToArray();
        if (dialogo.ShowDialog() != DialogResult.OK) {
          return;
        }

        // Applies only the difference, so devices kept in the selection retain their configured
        // actions. For example, old {A,B} and selected {B,C} removes A, adds C and leaves B as it
        // was.
        var macsOld = this._configurador.Dispositivos.Select(d => d.MAC).ToArray();
        var macsToBeAdded = dialogo.MacsSeleccionadas.Except(macsOld);
        IEnumerable<DeviceWithActions> newDevs = macsToBeAdded.Select(mac => this._repoDispositivos.DispositivoByMac(mac)).Where(d => d != null)
                              .Select(this.DeviceWithAcctionsFromMac);
        string[] macsToBeRemoved = macsOld.Where(m => !dialogo.MacsSeleccionadas.Contains(m)).ToArray();
        this._configurador.Dispositivos.RemoveItemsWhere(d => macsToBeRemoved.Contains(d.MAC));
        this._configurador.Dispositivos.AddRange(newDevs);
      }
    }

    private static bool IsDeviceConnectedAndCanPlayMessages(IDevice device) {
      return device.IsConnected && device.CanPlayInstantMessages();
    }

    private void _btLimpiarHistorial_Click(object sender, EventArgs e) {
      // Skips the store clear when the list already shows nothing.
      if (this._listaHistorial.Items.Count > 0) {
        this.BorrarHistorial();
      }
    }

    private void _btSalir_Click(object sender, EventArgs e) {
      this.Close();
    }

    private void _chkVolumenGeneral_CheckedChanged(object sender, EventArgs e) {
      this.OnVolumenGeneranCheckBoxCambio();
    }

    private void _configurador_ConfiguracionCambio(object sender, EventArgs e) {
      this.OnCondicionesEnvioCambio();
    }

    private void _configurador_DispositivosCambio(object sender, EventArgs e) {
      this.OnCondicionesEnvioCambio();
    }

    private void _listaHistorial_DoubleClick(object sender, EventArgs e) {
      // Acts only with exactly one selected item. Its tooltip holds the full path set by
      // HistoryListItem, which is loaded back into the picker.
      if (this._listaHistorial.SelectedItems.Count != 1) {
        return;
      }
      string archivo = this._listaHistorial.SelectedItems[0].ToolTipText;
      this._apArchivo.Archivo = archivo;
      this.OnCambioArchivoSeleccionado();
    }

    private void _volumenGeneral_ValorChanged(object sender, EventArgs e) {
      this.OnVolumenGeneralValorCambio();
    }

    private DeviceActions[] AccionesFromConfigurador() {
      // Each configured device becomes a DeviceActions holding its MAC, its audio flag and the
      // names of the actions returned by OnlyRelays(true).
      return this._configurador.Dispositivos.Select(d => new DeviceActions(d.MAC, d.UseAudio(), d.Actions.OnlyRelays(true).Select(a => a.Name).ToArray()))
                 .ToArray();
    }

    private void ActualizarHistorial(string path) {
      // The same null argument is passed to Update, Clear and GetEntries, so all three address the
      // same history.
      this.HistoryStore.Update(null, path);
    }

    private void BorrarHistorial() {
      this.HistoryStore.Clear(null);
      this._listaHistorial.Items.Clear();
    }

    private void CargarHistorial() {
      // Newest entries first, ordered by their last update time.
      var listViewItems = this.HistoryStore.GetEntries(null)
          .OrderByDescending(entry => entry.LastUpdate)
          .Select(entry => new HistoryListItem(entry))
          ;
      this._listaHistorial.Items.AddRange(listViewItems.ToArray());
    }

    private void GuardarVolumenGeneralActual() {
      this.Settings.SetFloat(ValorVolumenGeneralSettingKey, this._volumenGeneral.Valor);
      this.Settings.SetBool(TieneVolumenGeneralSettingKey, this._chkVolumenGeneral.Checked);
    }

    /// <summary>
    /// Creates the audio picker at runtime inside its panel and wires all control events. It
    /// restyles the volume bar over the designer colours and hides it until the checkbox enables
    /// it. It then loads the history. Only the dependency-taking constructor calls it.
    /// </summary>
    private void Init() {
      this._apArchivo = new AoComponents.UI.Legacy.AudioPicker();
      this._panelSeleccionArchivo.Controls.Add(this._apArchivo);
      this._apArchivo.Dock = DockStyle.Fill;
      this._apArchivo.ArchivoSeleccionado += this._apArchivo_ArchivoSeleccionado;
      this._apArchivo.ErrorArchivoAudio += this._apArchivo_ErrorArchivoAudio;
      this._chkVolumenGeneral.CheckedChanged += this._chkVolumenGeneral_CheckedChanged;
      this._configurador.DispositivosStateChanged += this._configurador_DispositivosCambio;
      this._volumenGeneral.ValorChanged += this._volumenGeneral_ValorChanged;
      this._volumenGeneral.EtiquetaIzquierdaArriba = true;
      this._volumenGeneral.ColorFondoBarra = DorteVik.DalvaRel.FondoGrisOscuro;
      this._volumenGeneral.ColorFrenteBarra = DorteVik.DalvaRel.RojoClaro;
      this._volumenGeneral.Visible = false;
      this._volumenGeneral.Valor = 50;
      this._lbValorVolumen.Text = string.Format("{0} %", this._volumenGeneral.Valor);

      this._pathArchivo = "";
      this._btConfigurarDispositivos.Click += this._btIncluir_Click;
      this._btEnviar.Click += this._btEnviar_Click;
      this._btSalir.Click += this._btSalir_Click;
      this._btLimpiarHistorial.Click += this._btLimpiarHistorial_Click;
      this._listaHistorial.Click += this._listaHistorial_DoubleClick;
      this.CargarHistorial();
    }

    private DeviceWithActions DeviceWithAcctionsFromMac(IDevice device) {
      // Relay candidates are the cached sensors whose device MAC matches and whose name classifies
      // as a digital output.
      IEnumerable<string> sensoresPotenciales =
          this._cacheSensoresDispositivos.Value.Where(sensor => sensor.Dispositivo.MAC == device.MAC)
              .Select(sensor => sensor.NombreSensor)
              .Where(EsSensorDigitalOutput);
      var newDev = DeviceWithActionsBuilder.ForDevice(device).UseAudio(true).WithRelays(sensoresPotenciales, false)
          .UsingAliasProvider(this.SensorNameProvider.GetAlias)
          .Create();
      return newDev;
    }

    private static bool EsSensorDigitalOutput(string nombreSensor) {
      // The class part is extracted from the sensor name and compared with the exact string
      // "digital/output".
      return SensorNameFieldsExtractor.GetClassName(nombreSensor) == "digital/output";
    }

    private void OnCambioArchivoSeleccionado() {
      // Copies the picker's current path so Send and the enable check use the same value.
      this._pathArchivo = this._apArchivo.Archivo;
      this.OnCondicionesEnvioCambio();
    }

    private void OnCondicionesEnvioCambio() {
      bool opArchivo = !string.IsNullOrEmpty(this._pathArchivo);
      // A device counts only if it has at least one action, is still found in the repository by
      // MAC and can play audio. Send needs a non-empty path and at least one such device.
      bool opDisp = this._configurador.Dispositivos.Where(d => d.Actions.Count > 0).Select(d => this._repoDispositivos.DispositivoByMac(d.MAC))
                        .Any(d => d != null && d.CanPlayAudio());
      this._btEnviar.Enabled = opArchivo & opDisp;
    }

    private void OnVolumenGeneralValorCambio() {
      this._lbValorVolumen.Text = string.Format("{0} %", this._volumenGeneral.Valor);
    }

    private void OnVolumenGeneranCheckBoxCambio() {
      // Hides only the controls. The volume value is still passed on send, together with the
      // unchecked flag.
      this._volumenGeneral.Visible = this._chkVolumenGeneral.Checked;
      this._lbValorVolumen.Visible = this._chkVolumenGeneral.Checked;
    }

    protected override void Dispose(bool disposing) {
      // Disposing the container also disposes the tooltip that was created inside it.
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Placeholder texts are replaced by LoadCultureResources, and Send starts
    /// disabled until OnCondicionesEnvioCambio enables it.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this._gboxDispositivos = new System.Windows.Forms.GroupBox();
      this._configurador = new AoComponents.UI.AoConfiguradorDispositivos();
      this._btConfigurarDispositivos = new System.Windows.Forms.Button();
      this._btEnviar = new System.Windows.Forms.Button();
      this._btSalir = new System.Windows.Forms.Button();
      this._ttip = new System.Windows.Forms.ToolTip(this.components);
      this._panelSeleccionArchivo = new System.Windows.Forms.Panel();
      this._gboxVolumenGeneral = new System.Windows.Forms.GroupBox();
      this._lbValorVolumen = new System.Windows.Forms.Label();
      this._chkVolumenGeneral = new System.Windows.Forms.CheckBox();
      this._volumenGeneral = new DorteVik.AoVolumenControl();
      this._gboxHistorial = new System.Windows.Forms.GroupBox();
      this._btLimpiarHistorial = new System.Windows.Forms.Button();
      this._listaHistorial = new System.Windows.Forms.ListView();
      this._lbCalidad = new System.Windows.Forms.Label();
      this._cboxCalidad = new System.Windows.Forms.ComboBox();
      this._gboxDispositivos.SuspendLayout();
      this._gboxVolumenGeneral.SuspendLayout();
      this._gboxHistorial.SuspendLayout();
      this.SuspendLayout();
      // 
      // _gboxDispositivos
      // 
      this._gboxDispositivos.Controls.Add(this._configurador);
      this._gboxDispositivos.Controls.Add(this._btConfigurarDispositivos);
      this._gboxDispositivos.Location = new System.Drawing.Point(12, 143);
      this._gboxDispositivos.Name = "_gboxDispositivos";
      this._gboxDispositivos.Size = new System.Drawing.Size(516, 323);
      this._gboxDispositivos.TabIndex = 18;
      this._gboxDispositivos.TabStop = false;
      this._gboxDispositivos.Text = "_DISPOSITIVOS_";
      // 
      // _configurador
      // 
      this._configurador.Dock = DockStyle.Top;
      this._configurador.Location = new System.Drawing.Point(3, 16);
      this._configurador.Name = "_configurador";
      this._configurador.ReproducirAudioCheckBoxEnabled = false;
      this._configurador.Size = new System.Drawing.Size(510, 263);
      this._configurador.TabIndex = 17;
      // 
      // _btConfigurarDispositivos
      // 
      this._btConfigurarDispositivos.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this._btConfigurarDispositivos.FlatAppearance.BorderSize = 0;
      this._btConfigurarDispositivos.Location = new System.Drawing.Point(6, 285);
      this._btConfigurarDispositivos.Name = "_btConfigurarDispositivos";
      this._btConfigurarDispositivos.Size = new System.Drawing.Size(144, 23);
      this._btConfigurarDispositivos.TabIndex = 15;
      this._btConfigurarDispositivos.Text = "_AÑADIR_QUITAR_";
      this._btConfigurarDispositivos.UseVisualStyleBackColor = true;
      // 
      // _btEnviar
      // 
      this._btEnviar.Enabled = false;
      this._btEnviar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this._btEnviar.Location = new System.Drawing.Point(625, 443);
      this._btEnviar.Name = "_btEnviar";
      this._btEnviar.Size = new System.Drawing.Size(75, 23);
      this._btEnviar.TabIndex = 19;
      this._btEnviar.Text = "_ENVIAR_";
      this._btEnviar.UseVisualStyleBackColor = true;
      // 
      // _btSalir
      // 
      this._btSalir.Location = new System.Drawing.Point(706, 443);
      this._btSalir.Name = "_btSalir";
      this._btSalir.Size = new System.Drawing.Size(75, 23);
      this._btSalir.TabIndex = 20;
      this._btSalir.Text = "_SALIR_";
      this._btSalir.UseVisualStyleBackColor = true;
      // 
      // _panelSeleccionArchivo
      // 
      this._panelSeleccionArchivo.Location = new System.Drawing.Point(12, 12);
      this._panelSeleccionArchivo.Name = "_panelSeleccionArchivo";
      this._panelSeleccionArchivo.Size = new System.Drawing.Size(516, 125);
      this._panelSeleccionArchivo.TabIndex = 21;
      // 
      // _gboxVolumenGeneral
      // 
      this._gboxVolumenGeneral.Controls.Add(this._lbValorVolumen);
      this._gboxVolumenGeneral.Controls.Add(this._chkVolumenGeneral);
      this._gboxVolumenGeneral.Controls.Add(this._volumenGeneral);
      this._gboxVolumenGeneral.Location = new System.Drawing.Point(534, 98);
      this._gboxVolumenGeneral.Name = "_gboxVolumenGeneral";
      this._gboxVolumenGeneral.Size = new System.Drawing.Size(247, 114);
      this._gboxVolumenGeneral.TabIndex = 22;
      this._gboxVolumenGeneral.TabStop = false;
      this._gboxVolumenGeneral.Text = "_VOLUMEN_ESPECIAL_";
      // 
      // _lbValorVolumen
      // 
      this._lbValorVolumen.AutoSize = true;
      this._lbValorVolumen.Location = new System.Drawing.Point(196, 61);
      this._lbValorVolumen.Name = "_lbValorVolumen";
      this._lbValorVolumen.Size = new System.Drawing.Size(35, 13);
      this._lbValorVolumen.TabIndex = 2;
      this._lbValorVolumen.Text = "label1";
      // 
      // _chkVolumenGeneral
      // 
      this._chkVolumenGeneral.AutoSize = true;
      this._chkVolumenGeneral.Location = new System.Drawing.Point(10, 19);
      this._chkVolumenGeneral.Name = "_chkVolumenGeneral";
      this._chkVolumenGeneral.Size = new System.Drawing.Size(210, 17);
      this._chkVolumenGeneral.TabIndex = 1;
      this._chkVolumenGeneral.Text = "_HABILITAR_VOLUMEN_GENERAL_";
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
      this._volumenGeneral.Location = new System.Drawing.Point(10, 42);
      this._volumenGeneral.MinimumSize = new System.Drawing.Size(80, 50);
      this._volumenGeneral.MostrarValorAlDeslizar = false;
      this._volumenGeneral.Name = "_volumenGeneral";
      this._volumenGeneral.Size = new System.Drawing.Size(180, 50);
      this._volumenGeneral.TabIndex = 0;
      this._volumenGeneral.Valor = 0;
      this._volumenGeneral.ValorMaximo = 100;
      this._volumenGeneral.ValorMinimo = 0;
      this._volumenGeneral.Vertical = false;
      // 
      // _gboxHistorial
      // 
      this._gboxHistorial.Controls.Add(this._btLimpiarHistorial);
      this._gboxHistorial.Controls.Add(this._listaHistorial);
      this._gboxHistorial.Location = new System.Drawing.Point(534, 218);
      this._gboxHistorial.Name = "_gboxHistorial";
      this._gboxHistorial.Padding = new System.Windows.Forms.Padding(10);
      this._gboxHistorial.Size = new System.Drawing.Size(247, 219);
      this._gboxHistorial.TabIndex = 23;
      this._gboxHistorial.TabStop = false;
      this._gboxHistorial.Text = "_HISTORIAL_";
      // 
      // _btLimpiarHistorial
      // 
      this._btLimpiarHistorial.Location = new System.Drawing.Point(91, 183);
      this._btLimpiarHistorial.Name = "_btLimpiarHistorial";
      this._btLimpiarHistorial.Size = new System.Drawing.Size(75, 23);
      this._btLimpiarHistorial.TabIndex = 1;
      this._btLimpiarHistorial.Text = "_LIMPIAR_";
      this._btLimpiarHistorial.UseVisualStyleBackColor = true;
      // 
      // _listaHistorial
      // 
      this._listaHistorial.Activation = System.Windows.Forms.ItemActivation.OneClick;
      this._listaHistorial.Cursor = System.Windows.Forms.Cursors.Hand;
      this._listaHistorial.HideSelection = false;
      this._listaHistorial.Location = new System.Drawing.Point(10, 23);
      this._listaHistorial.Name = "_listaHistorial";
      this._listaHistorial.ShowItemToolTips = true;
      this._listaHistorial.Size = new System.Drawing.Size(227, 152);
      this._listaHistorial.TabIndex = 0;
      this._listaHistorial.UseCompatibleStateImageBehavior = false;
      this._listaHistorial.View = System.Windows.Forms.View.List;
      // 
      // _lbCalidad
      // 
      this._lbCalidad.AutoSize = true;
      this._lbCalidad.Location = new System.Drawing.Point(544, 13);
      this._lbCalidad.Name = "_lbCalidad";
      this._lbCalidad.Size = new System.Drawing.Size(65, 13);
      this._lbCalidad.TabIndex = 24;
      this._lbCalidad.Text = "_CALIDAD_";
      // 
      // _cboxCalidad
      // 
      this._cboxCalidad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cboxCalidad.FormattingEnabled = true;
      this._cboxCalidad.Location = new System.Drawing.Point(547, 38);
      this._cboxCalidad.Name = "_cboxCalidad";
      this._cboxCalidad.Size = new System.Drawing.Size(163, 21);
      this._cboxCalidad.TabIndex = 25;
      // 
      // EnvioInstantaneoDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(792, 473);
      this.Controls.Add(this._cboxCalidad);
      this.Controls.Add(this._lbCalidad);
      this.Controls.Add(this._gboxHistorial);
      this.Controls.Add(this._gboxVolumenGeneral);
      this.Controls.Add(this._panelSeleccionArchivo);
      this.Controls.Add(this._btSalir);
      this.Controls.Add(this._btEnviar);
      this.Controls.Add(this._gboxDispositivos);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EnvioInstantaneoDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this._gboxDispositivos.ResumeLayout(false);
      this._gboxVolumenGeneral.ResumeLayout(false);
      this._gboxVolumenGeneral.PerformLayout();
      this._gboxHistorial.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// History row showing only the file name, with the full path kept in the tooltip so selecting
    /// the row can reload the file.
    /// </summary>
    private class HistoryListItem : ListViewItem {
      public HistoryListItem(AoComponents.Model.HistoryEntry entry) {
        this.Text = Path.GetFileName(entry.Data);
        this.ToolTipText = entry.Data;
      }
    }

  }

}
