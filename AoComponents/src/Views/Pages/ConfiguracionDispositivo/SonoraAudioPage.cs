/*
 * Shows a device's audio settings as a WinForms page and exposes them as typed properties to a
 * SonoraAudioController. The constructor fills each combo box from a localized value/text list,
 * then wires data bindings. The volume mode decides which groups are visible, and the SPL relation
 * decides whether the grid or a "not configured" label shows. Edits in the numeric boxes and
 * combos call the controller's RefrescarCambios. A controller is attached with SetController and
 * dropped with DisposeController, and most handlers use ?. so events raised while none is attached
 * do nothing.
 */
using AoComponents.Controllers.ConfiguracionDispositivo;
using TelveRel;
using TelveRel.Bindings;
using TelveRel.Localization;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public partial class SonoraAudioPage : UserControlBase, ISonoraAudioView
    {
        /// <summary>
        /// Set only by SetController and cleared by DisposeController; the configure button handler
        /// needs it to be non-null.
        /// </summary>
        private SonoraAudioController _controller;
        /// <summary>
        /// Starts true, so the three auxiliary input controls bound to EntradaAuxiliarVisible are
        /// shown until the controller hides them.
        /// </summary>
        private bool _entradaAuxiliarVisible = true;
        /// <summary>
        /// Null means no relation is configured: the grid is hidden and _lbRelacionNoConfigurada is
        /// shown instead.
        /// </summary>
        private VolumeDBValue[] _relacionSpl = null;
        private ModoVolumenReceptor _modoVolumen;

        public SonoraAudioPage()
        {
            InitializeComponent();

            // Inicializar opciones de latencia
            var latencyDataSource = new ValueStringBuilder<LatencyLevel>()
                .Add(LatencyLevel.High, "voipcomponent.latenciaalta")
                .Add(LatencyLevel.Medium, "voipcomponent.latenciamedia")
                .Add(LatencyLevel.Low, "voipcomponent.latenciabaja")
                .Build(ResourceManager);
            // Every builder item exposes Text for display and Value for SelectedValue, so
            // LatenciaVoIP reads and writes LatencyLevel values directly.
            _cboxLatenciaVoip.DataSource = latencyDataSource;
            _cboxLatenciaVoip.DisplayMember = "Text";
            _cboxLatenciaVoip.ValueMember = "Value";

            // Inicializar el estado del control de la ganancia del sonómetro (GSM 1.3.0)
            _lbGananciaSonometro.DataBindings.Add("Visible", _nudGananciaSonometro, "Visible");

            // Inicializar el estado del control de selección de latencia VoIP (GSM 1.4.0)
            _lbLatenciaVoip.DataBindings.Add("Visible", _cboxLatenciaVoip, "Visible");

            // Inicializar opciones de selección de uso de entrada auxiliar (GSM 1.5.0)
            var auxModeDataSource = new ValueStringBuilder<bool>()
                .Add(true, "sonoraudiopage.entrada_aux_on.text")
                .Add(false, "sonoraudiopage.entrada_aux_off.text")
                .Build(ResourceManager);
            _cboxAuxMode.DataSource = auxModeDataSource;
            _cboxAuxMode.DisplayMember = "Text";
            _cboxAuxMode.ValueMember = "Value";
            // Starts on the "off" entry, so the hint binding added next shows the off hint before
            // the controller sets EntradaAuxiliarActivada.
            _cboxAuxMode.SelectedValue = false;
            // SelectedValue is converted with Convert.ToBoolean, so a true value shows the "on"
            // hint and anything else the "off" hint.
            _lbAuxModeHint.AddBinding("Text", _cboxAuxMode, "SelectedValue")
                .FormatAs((object value) => Convert.ToBoolean(value) ?
                    GetString("sonoraudiopage.entrada_aux_on.hint") :
                    GetString("sonoraudiopage.entrada_aux_off.hint"));

            // Inicializar la visibilidad del control de selección de uso de la entrada auxiliar
            // en función de si la funcionalidad está habilitada (GSM 1.5.0)
            _lbAuxModeCaption.AddBinding("Visible", this, nameof(EntradaAuxiliarVisible));
            _lbAuxModeHint.AddBinding("Visible", this, nameof(EntradaAuxiliarVisible));
            _cboxAuxMode.AddBinding("Visible", this, nameof(EntradaAuxiliarVisible));

            // Inicializar opciones de modo de configuración de volumen (GSM 1.7.0)
            var modosVolumenDataSource = new ValueStringBuilder<ModoVolumenReceptor>()
                .Add(ModoVolumenReceptor.SoloGeneral, "configuraciondispositivofrm.modovolumenreceptor_sologeneral.text")
                .Add(ModoVolumenReceptor.PorAcciones, "configuraciondispositivofrm.modovolumenreceptor_poracciones.text")
                .Add(ModoVolumenReceptor.AutomaticoPorSpl, "configuraciondispositivofrm.modovolumenreceptor_autospl.text")
                .Build(ResourceManager);
            _cboxModoVolumen.DataSource = modosVolumenDataSource;
            _cboxModoVolumen.DisplayMember = "Text";
            _cboxModoVolumen.ValueMember = "Value";
            // Subscribed only after DataSource is set, so the initial selection made while filling
            // the list does not reach this handler.
            _cboxModoVolumen.SelectedValueChanged += _cboxModoVolumen_SelectedValueChanged;

            // Combo selection flows into ModoVolumen on every change, and ModoVolumen's setter
            // writes SelectedValue back, so the combo and the property stay in step in both
            // directions.
            DataBindings.Add("ModoVolumen", _cboxModoVolumen, "SelectedValue", false, DataSourceUpdateMode.OnPropertyChanged);

            // Activar o desactivar los controles de configuración en función del modo seleccionado:
            //  - PorAcciones --> volúmenes generales + opciones por acción
            //  - AutomáticoPorSpl --> volúmenes generales + opciones de configuración del sonómetro interno
            //  - SoloGeneral --> sólo volúmenes generales
            _gboxActionVolumesOptions.AddBinding("Visible", this, nameof(ModoVolumen)).FormatAs((ModoVolumenReceptor value) => value == ModoVolumenReceptor.PorAcciones);
            _gboxSplOptions.AddBinding("Visible", this, nameof(ModoVolumen)).FormatAs((ModoVolumenReceptor value) => value == ModoVolumenReceptor.AutomaticoPorSpl);
            // The general volume box is shown only in SoloGeneral. In the other two modes it is
            // hidden, yet VolumenGeneral still reads it and the BGM box still copies its value.
            _nudVolumenGeneral.AddBinding("Visible", this, nameof(ModoVolumen)).FormatAs((ModoVolumenReceptor value) => value == ModoVolumenReceptor.SoloGeneral);
            _lbVolumenGeneral.AddBinding("Visible", this, nameof(ModoVolumen)).FormatAs((ModoVolumenReceptor value) => value == ModoVolumenReceptor.SoloGeneral);

            // Hack para que el porcentaje de volumen general también se aplique a BGM
            _nudBgmDummy.DataBindings.Add("Value", _nudVolumenGeneral, "Value", true, DataSourceUpdateMode.OnPropertyChanged);

            // Inicializar control de relación sonómetro y volumen (GSM 1.7.0)
            // With formatting on, a null value reaches the grid as null (Mono passes DBNull
            // otherwise, which a grid refuses).
            _dgvRelacionSpl.DataBindings.Add("DataSource", this, nameof(ValoresRelacionSpl), true);
            // Together with the next binding, exactly one of the grid and the "not configured"
            // label is visible at a time.
            _dgvRelacionSpl.AddBinding("Visible", this, nameof(ValoresRelacionSpl)).FormatAsNotNull();
            _lbRelacionNoConfigurada.AddBinding("Visible", this, nameof(ValoresRelacionSpl)).FormatAsNull();
            // Cambiar el alto del GroupBox en función de si se ha configurado la relación
            var gboxBaseHeight = _gboxSplOptions.Height;
            // The base height is captured once from the designer value of 235. With a grid height
            // of 127, hiding the grid shrinks the group to 235 - 127 = 108, so no empty space is
            // left behind.
            _gboxSplOptions.AddBinding("Height", _dgvRelacionSpl, "Visible").FormatAs((bool visible) =>
              visible ? gboxBaseHeight : gboxBaseHeight - _dgvRelacionSpl.Height);
        }

        public int GananciaSonometro
        {
            // The box has no decimal places, so the decimal converts to the same whole number.
            // Values outside the box's Minimum/Maximum make the setter throw
            // ArgumentOutOfRangeException.
            get => Convert.ToInt32(_nudGananciaSonometro.Value);
            set { _nudGananciaSonometro.Value = value; }
        }

        public LatencyLevel LatenciaVoIP
        {
            // The getter unboxes SelectedValue, so it needs a selected item. The setter only
            // selects an entry whose Value matches one of the three levels added in the
            // constructor.
            get => (LatencyLevel)_cboxLatenciaVoip.SelectedValue;
            set { _cboxLatenciaVoip.SelectedValue = value; }
        }

        // Kept apart from the box's Visible, which reads false while the page's tab is not selected.
        private bool _gananciaSonometroVisible;
        public bool GananciaSonometroVisible
        {
            get => _gananciaSonometroVisible;
            // Writes both the field and the box, and the label follows the box through the binding
            // made in the constructor.
            set { _nudGananciaSonometro.Visible = _gananciaSonometroVisible = value; }
        }

        public int VolumenEventos
        {
            // The volume boxes keep the default NumericUpDown range of 0 to 100, so the setter
            // throws for values outside it.
            get { return Convert.ToInt32(_nudVolumenEventos.Value); }
            set { _nudVolumenEventos.Value = value; }
        }

        public int VolumenGeneral
        {
            get { return Convert.ToInt32(_nudVolumenGeneral.Value); }
            set { _nudVolumenGeneral.Value = value; }
        }

        public int VolumenMensajes
        {
            get { return Convert.ToInt32(_nudVolumenMensajes.Value); }
            set { _nudVolumenMensajes.Value = value; }
        }

        public int VolumenVoIP
        {
            get { return Convert.ToInt32(_nudVolumenVoz.Value); }
            set { _nudVolumenVoz.Value = value; }
        }

        public bool EntradaAuxiliarVisible
        {
            get => _entradaAuxiliarVisible;
            // The change is raised under this property's name, which the caption, hint and combo
            // visibility bindings listen to.
            set => SetProperty(ref _entradaAuxiliarVisible, value, nameof(EntradaAuxiliarVisible));
        }

        public bool EntradaAuxiliarActivada
        {
            // Returns false when nothing is selected; otherwise it returns the bool Value of the
            // chosen entry.
            get => _cboxAuxMode.SelectedItem != null && Convert.ToBoolean(_cboxAuxMode.SelectedValue);
            set => _cboxAuxMode.SelectedValue = value;
        }

        public ModoVolumenReceptor ModoVolumen
        {
            get => _modoVolumen;
            set
            {
                // The callback pushes the new mode into the combo and asks the controller to
                // refresh, which also covers changes set from code rather than by the user.
                SetProperty(ref _modoVolumen, value, nameof(ModoVolumen), () =>
                {
                    _cboxModoVolumen.SelectedValue = value;
                    _controller?.RefrescarCambios();
                });
            }
        }

        public IEnumerable<VolumeDBValue> ValoresRelacionSpl
        {
            get => _relacionSpl;
            // The sequence is copied with ToArray, so later changes to the caller's collection do
            // not reach the grid. A null value stays null, which hides the grid.
            set => SetProperty(ref _relacionSpl, value?.ToArray(), nameof(ValoresRelacionSpl));
        }

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            // The cast throws InvalidCastException if the object passed is not a
            // SonoraAudioController.
            _controller = (SonoraAudioController)controller;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            // The designer holds placeholder texts, which are replaced here with resource strings
            // for the current culture.
            _lbModoVolumen.Text = GetString("configuraciondispositivofrm.modovolumenreceptor.text");
            _lbVolumenGeneral.Text = GetString("ConfiguracionDispositivoFrm._lbvolumengeneral.text");
            _gboxActionVolumesOptions.Text = GetString("configuracionreceptorsonometro._gboxvolumenesporaccion.text");
            _lbVolumenBgm.Text = GetString("common.musicafondo");
            _lbVolumenVoz.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbvolumenVoz.text");
            _lbVolumenEventos.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbVolumenEventos.text");
            _lbVolumenMensajes.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbVolumenMensajes.text");
            _gboxSplOptions.Text = GetString("sonoraaudiopage.opciones_sonometro_interno.text");
            _btConfigurarSonometro.Text = GetString("sonoraaudiopage.configurar_relacion_spl_interno.text");
            _lbGananciaSonometro.Text = GetString("ConfiguracionDispositivoFrm._lbgananciasonometro.text");
            _lbLatenciaVoip.Text = GetString("ConfiguracionDispositivoFrm.latencia.text");
            _lbAuxModeCaption.Text = GetString("sonoraudiopage.entrada_aux_habilitada.text");
            _lbRelacionNoConfigurada.Text = GetString("sonoraudiopage.no_relacion_spl_configurada.text");
        }

        protected override void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
        {
            base.OnErrorMapping(fieldControlMap);
            // Validation errors keyed by these property names are shown beside the mapped
            // controls. Relation errors point at the configure button because the grid may be
            // hidden.
            fieldControlMap.Add(nameof(EntradaAuxiliarActivada), _lbAuxModeCaption);
            fieldControlMap.Add(nameof(ValoresRelacionSpl), _btConfigurarSonometro);
        }

        private void Control_AlgoCambio(object sender, EventArgs e)
        {
            _controller?.RefrescarCambios();
        }

        private void _btConfigurarSonometro_Click(object sender, EventArgs e)
        {
            // Uses the controller without a null check, so the page must have a controller
            // attached before the button is clicked.
            _controller.EditarRelacionSonometro();
        }

        private void _cboxModoVolumen_SelectedValueChanged(object sender, EventArgs e)
        {
            // Every mode change from the combo reaches the controller here, in addition to the
            // refresh made by ModoVolumen's setter.
            _controller?.RefrescarCambios();
        }
    }
}
