/*
 * Shows a full-window overlay over a parent form from which the user streams voice to a set of
 * target devices. The constructor builds the target dictionary (MAC to device name) from the
 * initial MACs, and Init wires the handlers and restores the saved volume and latency choices.
 * Showing the form through Visible or ShowDialog captures the parent's client area, dims it, uses
 * it as the background and places the form over that area. The talk/stop button starts and stops
 * the stream through the stream control and locks exit, device setup and volume while talking. A
 * successful stop saves the settings, and the stream control's MicrophoneReady event switches the
 * status text to active.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace DortaLix
{
    public partial class VoIPComponent : AoComponents.UI.Legacy.SecureForm, AoComponents.UI.Legacy.ICulturizable
    {
        /// <summary>
        /// Status label states: Parado before talking and after a stop, Iniciando once StartVoIP
        /// succeeds, Activo when the stream control raises MicrophoneReady.
        /// </summary>
        private enum EstadoMicrofono
        {
            Parado,
            Iniciando,
            Activo
        }
        #region Public
        /// <summary>
        /// The order matters: controls must exist before anything touches them, _deviceControl must
        /// be set before CrearListaObjetivos queries it, and Init reads _objetivos. Any exception
        /// disposes the partly built form and is rethrown to the caller.
        /// </summary>
        public VoIPComponent(Evbeto.AIP.IVoIPStreamControl voipControl, Evbeto.AIP.IDeviceControl deviceControl, IList<string> iniciales, Form parent)
        {
            try
            {
                InitializeComponent();
                _voipControl = voipControl;
                _deviceControl = deviceControl;
                _datos = ZenteTo.ZenteToProvider.GetInstance().DataSet;
                _parent = parent;
                CrearListaObjetivos(iniciales);
                Init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Replaces the base setter. Only a real change runs the extra work: showing first captures
        /// the dimmed background and fits the form to the parent's client area in screen
        /// coordinates. Either way, the parent's other controls are set to the opposite state. When
        /// Init sets false on a form not yet shown, only base.Visible is assigned.
        /// </summary>
        public new virtual bool Visible
        {
            set
            {
                // no redundar
                if (base.Visible != value)
                {
                    if (value == true)
                    {
                        CreateBackgroundFromParent();
                        // The client rectangle's location is in parent coordinates and
                        // PointToScreen converts it; for example, a client origin of (0,0) on a
                        // parent whose client area starts at screen (100,50) places the overlay at
                        // (100,50).
                        System.Drawing.Rectangle rc = Interop.GetRectanguloCliente(_parent);
                        System.Drawing.Point p = rc.Location;
                        Point nuevaLocation = _parent.PointToScreen(p);
                        this.Location = nuevaLocation;
                        System.Drawing.Size s = rc.Size;
                        this.Size = s;
                    }

                    // Passing the negation hides the parent's controls while the overlay shows and
                    // brings them back when it hides.
                    SetControlesParentVisibility(value == false);
                }

                base.Visible = value;
            }
        }
        #endregion
        #region Private

        private void Init()
        {
            // Only non-super users are affected: they need access to show the form unless the app
            // setting allows VoIP without a password, while super users keep the inherited
            // default.
            if (!AoComponents.ServiceLocator.Instancia().Resolve<AoComponents.Services.Auth.IAuthService>().Super)
            {
                RequiereAccesoParaMostrar = !AoComponents.Data.Settings.AppSettingManager.Cargar().PermitirVoipSinPassword;
            }

            _hablando = false;
            _idAreaFiltro = -1;
            _idGrupoFiltro = -1;
            Visible = false;

            AoComponents.Data.Settings.AppStorageManager appStorage = AoComponents.Data.Settings.AppStorageManager.GetInstance();

            // With nothing stored, the volume is 50 and the checkbox is off. The stored float is
            // truncated for the slider, so 37.6 gives 37, while the label shows the float as "37.6
            // %".
            float valorPorDefecto = 50;
            float valorVolGeneral = appStorage.GetFloat(VALOR_VOL_GENERAL_KEY, valorPorDefecto);
            bool volGeneralActivado = appStorage.GetBool(TIENE_VOL_GENERAL_KEY, false);


            _chkVolumenGeneral.Checked = volGeneralActivado;

            _volumenGeneral.ValorChanged += _volumenGeneral_ValorChanged;
            _volumenGeneral.EtiquetaIzquierdaArriba = true;
            _volumenGeneral.ColorFondoBarra = DorteVik.DalvaRel.FondoGrisClaro;
            _volumenGeneral.ColorFrenteBarra = DorteVik.DalvaRel.RojoClaro;
            _volumenGeneral.Visible = volGeneralActivado;
            _volumenGeneral.Valor = (int)valorVolGeneral;
            _lbValorVolumen.Text = String.Format("{0} %", valorVolGeneral);
            _lbValorVolumen.Visible = volGeneralActivado;


            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            VisibleChanged += this_VisibleChanged;
            _btHablarParar.Click += _btHablarParar_Click;
            _btSalir.Click += _btSalir_Click;
            _chkVolumenGeneral.CheckedChanged += _chkVolumenGeneral_CheckedChanged;
            _btConfigurarDispositivos.Click += _btConfigurarDispositivos_Click;
            // Removed again in OnFormClosing.
            _voipControl.MicrophoneReady += _dorteVik_MicrofonoActivo;

            SetTextoEstado(EstadoMicrofono.Parado);
            // Talking needs at least one target; OnCambioListaObjetivos applies the same rule
            // after the list is edited.
            _btHablarParar.Enabled = _objetivos.Count > 0;


            // The entries are resource keys, which GetLocalizedList turns into display text. The
            // last used level is read back as an int and cast to the enum, and High is used when
            // nothing is stored.
            var latencyValues = new AoComponents.Helpers.BindableValueList<Evbeto.AIP.LatencyLevel>();
            latencyValues.Add("voipcomponent.latenciaalta", Evbeto.AIP.LatencyLevel.High);
            latencyValues.Add("voipcomponent.latenciamedia", Evbeto.AIP.LatencyLevel.Medium);
            latencyValues.Add("voipcomponent.latenciabaja", Evbeto.AIP.LatencyLevel.Low);

            _cboxLatenciaVoip.DataSource = latencyValues.GetLocalizedList(AoComponents.ServiceLocator.Instancia().Resolve<TelveRel.Localization.IStringResources>());
            _cboxLatenciaVoip.DisplayMember = "Text";
            _cboxLatenciaVoip.ValueMember = "Value";
            _cboxLatenciaVoip.SelectedValue = (Evbeto.AIP.LatencyLevel)appStorage.GetInt(ULTIMA_LATENCIA_KEY, (int)Evbeto.AIP.LatencyLevel.High);

            // Runs last, so the localized texts replace the designer placeholders set earlier.
            CargarIdiomaActual();
        }

        /// <summary>
        /// CopyFromScreen takes whatever is on screen at that moment, so callers run this before
        /// the overlay is shown. It then paints black at alpha 120 of 255, about 47% darkening, so
        /// the background looks like the parent dimmed.
        /// </summary>
        private void CreateBackgroundFromParent()
        {
            System.Drawing.Rectangle rc = Interop.GetRectanguloCliente(_parent);
            System.Drawing.Point p = rc.Location;
            Point nuevaLocation = _parent.PointToScreen(p);
            Bitmap bmp = new Bitmap(rc.Width, rc.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
            g.CopyFromScreen(nuevaLocation, System.Drawing.Point.Empty, rc.Size);

            System.Drawing.Rectangle rcAux = new System.Drawing.Rectangle(0, 0, rc.Width, rc.Height);
            System.Drawing.Color color = System.Drawing.Color.FromArgb(120, 0, 0, 0);
            g.FillRectangle(new System.Drawing.SolidBrush(color), rcAux);

            BackgroundImage = bmp;
        }

        /// <summary>
        /// True shows and false hides every parent control except this form. The menu strip is
        /// changed separately, and any exception from it, such as when the parent has no
        /// MainMenuStrip, is swallowed.
        /// </summary>
        private void SetControlesParentVisibility(bool cosa)
        {
            // oculto o muestro contenido del form padre
            for (int i = 0; i < _parent.Controls.Count; i++)
            {
                if (_parent.Controls[i] != this)
                {
                    if (cosa)
                    {
                        _parent.Controls[i].Show();
                    }
                    else
                    {
                        _parent.Controls[i].Hide();
                    }
                }
            }

            //menus
            try
            {
                _parent.MainMenuStrip.Visible = cosa;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same show/hide pairing as the Visible setter, but without moving or resizing the form.
        /// </summary>
        private void OnCambiandoVisiblilidad(bool valorNuevo)
        {
            if (valorNuevo)
            {
                CreateBackgroundFromParent();
                SetControlesParentVisibility(false);
            }
            else
            {
                SetControlesParentVisibility(true);
            }
        }
        #region broadcast
        /// <summary>
        /// Membership is checked by MAC, the dictionary key.
        /// </summary>
        private bool EsDispositivoObjetivo(Evbeto.AIP.IDevice d)
        {
            return _objetivos.ContainsKey(d.MAC);
        }

        /// <summary>
        /// Does nothing while already talking. The stream gets every target MAC and the selected
        /// latency, and SpecialVolume is set to the slider value when the checkbox is on and to 0
        /// otherwise. State and UI change only when StartVoIP returns true, so a failed start
        /// leaves everything as it was.
        /// </summary>
        private void Hablar()
        {
            if (!_hablando)
            {
                var parameters = new Evbeto.AIP.Implementations.VoIPStreamParameters();

                parameters.Devices = GetMACsOyentes();
                parameters.Latency = (Evbeto.AIP.LatencyLevel)_cboxLatenciaVoip.SelectedValue;

                if (_chkVolumenGeneral.Checked)
                {
                    parameters.SpecialVolume = _volumenGeneral.Valor;
                }
                else
                {
                    parameters.SpecialVolume = 0;
                }

                if (_voipControl.StartVoIP(parameters))
                {
                    _hablando = true;
                    OnCambioHablando();
                }
            }
        }

        /// <summary>
        /// Only a stop that StopVoIP reports as successful clears the flag and saves the settings,
        /// so values are saved only at the end of a talk session.
        /// </summary>
        private void Parar()
        {
            if (_hablando)
            {
                if (_voipControl.StopVoIP())
                {
                    _hablando = false;
                    OnCambioHablando();

                    GuardarUltimosValoresUsados();
                }
            }
        }

        /// <summary>
        /// Swaps the button caption and locks exit, device setup and volume while talking, so the
        /// stream's settings cannot change mid-session. The status stays Iniciando until
        /// MicrophoneReady.
        /// </summary>
        private void OnCambioHablando()
        {
            AppResourceManager resources = new AppResourceManager();
            resources.BeginPrefix("VoIPComponent");

            if (!_hablando)
            {
                _btHablarParar.Text = resources.GetString("_btHablarParar.Text_hablar");
                _btSalir.Enabled = true;
                _btConfigurarDispositivos.Enabled = true;
                _chkVolumenGeneral.Enabled = true;
                _volumenGeneral.Enabled = true;

                SetTextoEstado(EstadoMicrofono.Parado);
            }
            else
            {
                _btHablarParar.Text = resources.GetString("_btHablarParar.Text_parar");
                _btSalir.Enabled = false;
                _btConfigurarDispositivos.Enabled = false;
                _chkVolumenGeneral.Enabled = false;
                _volumenGeneral.Enabled = false;

                SetTextoEstado(EstadoMicrofono.Iniciando);
            }
        }

        /// <summary>
        /// Shows the current targets by name, one row each, keyed by MAC.
        /// </summary>
        private void RefrescarListas()
        {
            // Clearing first rebuilds the list from the dictionary instead of appending to it, and
            // Begin/EndUpdate keep the ListView from redrawing for each row.
            _listaOyentes.BeginUpdate();
            _listaOyentes.Items.Clear();
            foreach (var objetivo in _objetivos)
            {
                _listaOyentes.Items.Add(new ListViewItem(objetivo.Value) { Name = objetivo.Key });
            }
            _listaOyentes.EndUpdate();
        }

        private void OnCambioListaObjetivos()
        {
            _btHablarParar.Enabled = _objetivos.Count > 0;
        }

        /// <summary>
        /// Looks up the status text for the given state under the component's resource prefix and
        /// closes the prefix afterwards.
        /// </summary>
        private void SetTextoEstado(EstadoMicrofono estado)
        {
            AppResourceManager resources = new AppResourceManager();
            resources.BeginPrefix("VoIpComponent");

            switch (estado)
            {
                case EstadoMicrofono.Parado:
                    _lbEstado.Text = resources.GetString("_lbEstado_Parado.Text");
                    break;
                case EstadoMicrofono.Iniciando:
                    _lbEstado.Text = resources.GetString("_lbEstado_Iniciando.Text");
                    break;
                case EstadoMicrofono.Activo:
                    _lbEstado.Text = resources.GetString("_lbEstado_Activo.Text");
                    break;
            }

            resources.EndPrefix();
        }

        /// <summary>
        /// Collects the dictionary keys (MACs) in enumeration order; with no targets the result is
        /// an empty array.
        /// </summary>
        private string[] GetMACsOyentes()
        {
            var resultado = new List<string>();

            var enumerator = (System.Collections.IDictionaryEnumerator)_objetivos.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    resultado.Add((string)enumerator.Key);
                }
                while (enumerator.MoveNext());
            }

            return resultado.ToArray();
        }

        /// <summary>
        /// MACs the device control does not know, and devices without the VoIP skill, are dropped
        /// without notice. A MAC repeated in the input makes Dictionary.Add throw, and the
        /// constructor then disposes the form and rethrows.
        /// </summary>
        private void CrearListaObjetivos(IList<string> objetivosIniciales)
        {
            _objetivos = new Dictionary<string, string>();

            if (objetivosIniciales != null)
            {
                foreach (string macDispositivo in objetivosIniciales)
                {
                    var info = _deviceControl.DeviceByMac(macDispositivo);
                    if (info != null && Evbeto.AIP.Skills.CanPlayVoip(info))
                    {
                        _objetivos.Add(macDispositivo, info.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the same three keys that Init reads back: the checkbox state, the slider value
        /// stored as a float, and the latency enum stored as an int.
        /// </summary>
        private void GuardarUltimosValoresUsados()
        {
            AoComponents.Data.Settings.AppStorageManager appStorage = AoComponents.Data.Settings.AppStorageManager.GetInstance();

            bool tieneVolGeneral = _chkVolumenGeneral.Checked;
            appStorage.SetBool(TIENE_VOL_GENERAL_KEY, tieneVolGeneral);
            appStorage.SetFloat(VALOR_VOL_GENERAL_KEY, _volumenGeneral.Valor);

            var latencia = (Evbeto.AIP.LatencyLevel)_cboxLatenciaVoip.SelectedValue;
            appStorage.SetInt(ULTIMA_LATENCIA_KEY, (int)latencia);
        }
        #endregion
        #endregion

        #region Propiedades adicionales
        /// <summary>
        /// Applies the same background and placement as the Visible setter, then shows the form
        /// modally; this path leaves the parent's controls and menu untouched.
        /// </summary>
        public new virtual void ShowDialog()
        {
            CreateBackgroundFromParent();
            System.Drawing.Rectangle rc = Interop.GetRectanguloCliente(_parent);
            System.Drawing.Point p = rc.Location;
            Point nuevaLocation = _parent.PointToScreen(p);
            this.Location = nuevaLocation;
            System.Drawing.Size s = rc.Size;
            this.Size = s;
            base.ShowDialog();
        }
        #endregion

        #region Events
        /// <summary>
        /// Fills the list only after load, once the controls have handles; with no targets the list
        /// stays empty.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_objetivos.Count > 0)
            {
                RefrescarListas();
            }
        }

        /// <summary>
        /// Unsubscribing stops the stream control's event from calling into this closed form; the
        /// parent reference is then cleared.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            _voipControl.MicrophoneReady -= _dorteVik_MicrofonoActivo;
            _parent = null;
            base.OnFormClosing(e);
        }


        #region UI handlers
        /// <summary>
        /// Whenever the form becomes visible it fills its container and moves in front of sibling
        /// controls.
        /// </summary>
        private void this_VisibleChanged(object sender, EventArgs e)
        {
            //si he llegado aquí y sigo visible...
            if (base.Visible)
            {
                Dock = DockStyle.Fill;
                BringToFront();
            }
        }

        private void _btHablarParar_Click(object sender, EventArgs e)
        {
            if (_hablando)
            {
                Parar();
            }
            else
            {
                Hablar();
            }
        }

        /// <summary>
        /// Stops a running stream, ignoring the result and not saving settings, then closes the
        /// form.
        /// </summary>
        private void _btSalir_Click(object sender, EventArgs e)
        {
            if (_hablando)
            {
                _voipControl.StopVoIP();
            }
            Close();
        }

        /// <summary>
        /// Opens the target editor limited to connected player devices, with the current targets
        /// preselected. oldList is a copy of the keys taken before the dialog, so changing
        /// _objetivos below does not disturb the collections being enumerated. After OK, new MACs
        /// are added by name, and MACs the device control does not know are skipped.
        /// </summary>
        private void _btConfigurarDispositivos_Click(object sender, EventArgs e)
        {
            var provider = (AoComponents.Services.IAipServerDialogProvider)AoComponents.ServiceLocator.Instancia().Resolve<AoComponents.IDialogNavigator>();
            var dialogo = provider.EditorDispositivosDestino();

            dialogo.SoloConectados = true;
            dialogo.SoloReproductores = true;

            var oldList = new List<string>(GetMACsOyentes());
            dialogo.MacsSeleccionadas = oldList.ToArray();

            var addedDevices = false;

            if (dialogo.ShowDialog() == DialogResult.OK)
            {
                foreach (string addedDevice in Utiles.ItemsAdded<string>(oldList, dialogo.MacsSeleccionadas))
                {
                    var info = _deviceControl.DeviceByMac(addedDevice);
                    if (info != null)
                    {
                        _objetivos.Add(addedDevice, info.Name);
                        addedDevices = true;
                    }
                }
            }

            // Runs whatever the dialog result was, comparing the old list with the dialog's
            // current selection.
            foreach (string removedDevice in Utiles.ItemsRemoved<string>(oldList, dialogo.MacsSeleccionadas))
            {
                _objetivos.Remove(removedDevice);
                // Despite its name, the flag is set by any change, so removals also refresh the
                // list and the talk button state.
                addedDevices = true;
            }

            if (addedDevices)
            {
                RefrescarListas();
                OnCambioListaObjetivos();
            }

            ((IDisposable)dialogo)?.Dispose();
        }

        /// <summary>
        /// Called when the stream control raises MicrophoneReady.
        /// </summary>
        private void _dorteVik_MicrofonoActivo(object sender, EventArgs e)
        {
            SetTextoEstado(EstadoMicrofono.Activo);
        }

        /// <summary>
        /// Only changes visibility: the slider keeps its value, and Hablar reads the checkbox to
        /// decide whether to send it.
        /// </summary>
        private void _chkVolumenGeneral_CheckedChanged(object sender, EventArgs e)
        {
            _volumenGeneral.Visible = _chkVolumenGeneral.Checked;
            _lbValorVolumen.Visible = _chkVolumenGeneral.Checked;
        }

        private void _volumenGeneral_ValorChanged(object sender, EventArgs e)
        {
            _lbValorVolumen.Text = String.Format("{0} %", _volumenGeneral.Valor);
        }

        #endregion
        #endregion

        #region ICulturizable
        /// <summary>
        /// The first group of keys resolves under the component prefix; after EndPrefix the
        /// common.* keys are looked up without it.
        /// </summary>
        public virtual void CargarIdiomaActual()
        {
            AppResourceManager resource = new AppResourceManager();
            resource.BeginPrefix("VoIPComponent");
            _btHablarParar.Text = resource.GetString("_btHablarParar.Text_hablar");
            _colObjetivos.Text = resource.GetString("_colObjetivos.Text");
            _gboxVolumenGeneral.Text = resource.GetString("_gboxVolumenGeneral.text");
            _lbLatenciaVoip.Text = resource.GetString("latencia.text");
            resource.EndPrefix();

            _btSalir.Text = resource.GetString("common.salir");
            _chkVolumenGeneral.Text = resource.GetString("common.activado");
            _btConfigurarDispositivos.Text = resource.GetString("common.annadirquitardispositivos");
        }
        #endregion


    }
}
