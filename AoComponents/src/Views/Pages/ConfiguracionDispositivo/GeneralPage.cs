/*
 * Holds a WinForms page for a device's general settings: screen-off delay, boot mode, on/off
 * button colour, front-button locks with a numeric key, and last-channel recovery. Each setting is
 * exposed as a property that the controller reads and writes, and every user edit ends in a call
 * to the controller's RefrescarCambios. The Soporta* setters hide the options a device lacks, and
 * each label follows its control through data bindings. A colour picked in the combo becomes the
 * device's ButtonColor, and that value is then shown back in the combo. The controller sends
 * validation results through Errores, and they appear as error icons. The lock checkboxes and the
 * key box call the controller without a null check, so SetController has to run before the user
 * can edit them.
 */
using AoComponents.Controllers.ConfiguracionDispositivo;
using AoComponents.Data;
using AoComponents.Helpers;
using AoComponents.UI;
using TelveRel;
using TelveRel.Localization;
using TelveRel.Winforms;
using Evbeto.AIP;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// Settings page for general device options. Each edit is reported to the controller through
    /// RefrescarCambios so it can re-evaluate the pending changes.
    /// </summary>
    public class GeneralPage : UserControlBase, IGeneralView
    {
        /// <summary>
        /// Set by SetController and cleared by DisposeController; it receives RefrescarCambios
        /// after each edit.
        /// </summary>
        private IGeneralController _controller;
        /// <summary>
        /// Stores the device's button colour; the combo only displays it, through
        /// OnColorBotonOnOffChanged.
        /// </summary>
        private Evbeto.AIP.ButtonColor _colorBotonOnOff;
        private IErrorDescriptor _errores;
        /// <summary>
        /// Backs DebeIntroducirClaveBloqueo, which controls whether the key label and box are
        /// visible.
        /// </summary>
        private bool _debeIntroducirClaveBloqueo;
        /// <summary>
        /// Readonly, so it can only be assigned in the constructor; OnColorBotonOnOffChanged looks
        /// colours up in it.
        /// </summary>
        private readonly NamedColor[] DefaultColorCatalog;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel14;
        private Label _lbApagadoPantalla;
        private CheckBox _chkRecuperarUltimoCanal;
        private GroupBox _gboxBloqueo;
        private ToolTip _tooltip;
        private Label _lbColorBotonOnOff;
        private Label _lbModoArranque;
        private ComboBox _cboxModoArranque;
        private FlowLayoutPanel flowLayoutPanel1;
        private ColorComboBox _cboxColorBotonOnOff;
        private ComboBox _cboxApagadoPantalla;
        private ErrorProvider _errorProvider;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox _picBloqueo;
        private CheckBox _chkBloqueoMenu;
        private MaskedTextBox _txmaskClave;
        private Label _lbClaveBloqueo;
        private CheckBox _chkBloqueoCanales;
        private CheckBox _chkBloqueoVolumen;

        public bool HayBloqueoMenu
        {
            get => _chkBloqueoMenu.Checked;
            // Setting any lock checkbox from code also raises CheckedChanged, so the controller is
            // refreshed just as for a click.
            set => _chkBloqueoMenu.Checked = value;
        }
        public bool HayBloqueoCanal
        {
            get => _chkBloqueoCanales.Checked;
            set => _chkBloqueoCanales.Checked = value;
        }
        public bool HayBloqueoVolumen
        {
            get => _chkBloqueoVolumen.Checked;
            set => _chkBloqueoVolumen.Checked = value;
        }
        public string ClaveBloqueo
        {
            // Mono's box raises TextChanged while its Text still shows the prompt characters.
            get => _txmaskClave.Text.Replace(_txmaskClave.PromptChar.ToString(), "");
            // The mask "0000" takes up to four digits, and the getter drops the prompt characters,
            // so a half-typed "12__" reads as "12". Assigning Text raises TextChanged, which
            // refreshes the controller.
            set => _txmaskClave.Text = value;
        }
        public ScreensaverDelay TiempoApagadoPantalla
        {
            // The unboxing cast needs a selected item. The constructor assigns the DataSource,
            // which normally selects the first entry of a non-empty list.
            get => (ScreensaverDelay)_cboxApagadoPantalla.SelectedValue;
            set => _cboxApagadoPantalla.SelectedValue = value;
        }
        public bool SoportaRecuperarUltimoCanal
        {
            get => _chkRecuperarUltimoCanal.Visible;
            set => _chkRecuperarUltimoCanal.Visible = value;
        }
        public bool RecuperacionUltimoCanal
        {
            get => _chkRecuperarUltimoCanal.Checked;
            set => _chkRecuperarUltimoCanal.Checked = value;
        }
        public bool HayBloqueosSeleccionados
        {
            // The key box's Enabled is bound to this value, which is true when any of the three
            // lock boxes is ticked; HayBloqueosSeleccionadosChanged tells the binding to read it
            // again.
            get => _chkBloqueoCanales.Checked || _chkBloqueoMenu.Checked || _chkBloqueoVolumen.Checked;
        }
        // The Soporta* flags are kept apart from the controls' Visible, which reads false while the
        // page's tab is not the selected one and would leave the option out of the apply.
        private bool _soportaColorBotonOnOff, _soportaModoArranque, _soportaBotonesFrontales, _soportaPantalla;
        public bool SoportaColorBotonOnOff
        {
            get => _soportaColorBotonOnOff;
            // The chained assignment stores the flag first and then sets Visible; the label bound
            // to the combo's Visible follows.
            set => _cboxColorBotonOnOff.Visible = _soportaColorBotonOnOff = value;
        }
        public Evbeto.AIP.ButtonColor ColorBotonOnOff
        {
            get => _colorBotonOnOff;
            set
            {
                // Stops a loop. Picking a colour in the combo sets this property, which pushes the
                // colour back into the combo. When the value is unchanged, that round trip ends
                // here.
                if (_colorBotonOnOff == value)
                    return;
                // The field is written before the refresh, because OnColorBotonOnOffChanged reads
                // the colour back through the property.
                _colorBotonOnOff = value;
                OnColorBotonOnOffChanged();
            }
        }
        public bool SoportaModoArranque
        {
            get => _soportaModoArranque;
            set => _cboxModoArranque.Visible = _soportaModoArranque = value;
        }
        public DeviceBootMode ModoArranque
        {
            // With nothing selected, SelectedValue has no value to cast, so Unknown is returned
            // instead.
            get => _cboxModoArranque.SelectedIndex >= 0
                ? (DeviceBootMode)_cboxModoArranque.SelectedValue
                : DeviceBootMode.Unknown;
            // Changing the selection raises SelectedIndexChanged, which goes through
            // Control_AlgoCambio to the controller.
            set => _cboxModoArranque.SelectedValue = value;
        }
        /// <summary>
        /// Hiding the group also hides the lock checkboxes and the key box inside it.
        /// </summary>
        public bool SoportaBotonesFrontales
        {
            get => _soportaBotonesFrontales;
            set =>_gboxBloqueo.Visible = _soportaBotonesFrontales = value;
        }
        public bool SoportaPantalla
        {
            get => _soportaPantalla;
            set => _cboxApagadoPantalla.Visible = _soportaPantalla = value;
        }
        public IErrorDescriptor Errores
        {
            get => _errores;
            set
            {
                // There is no equality check, so every assignment clears the error marks and
                // applies them again, even for the same descriptor.
                _errores = value;
                OnErroresChanged();
            }
        }

        public bool DebeIntroducirClaveBloqueo
        {
            get => _debeIntroducirClaveBloqueo;
            set
            {
                if (_debeIntroducirClaveBloqueo == value)
                    return;
                _debeIntroducirClaveBloqueo = value;
                OnDebeIntroducirClaveBloqueoChanged();
            }
        }

        #region Gestion Colores

        /// <summary>
        /// The display name comes from the resource entry for the KnownColor value, so every
        /// catalog colour must be a known colour.
        /// </summary>
        private NamedColor ToNamedColor(Color color)
            => new NamedColor(color, GetStringEnum(color.ToKnownColor()));
        #endregion
        /// <summary>
        /// Raised by the shared lock-checkbox handler and consumed by the Enabled binding on the
        /// key box.
        /// </summary>
        public event EventHandler HayBloqueosSeleccionadosChanged;


        public GeneralPage()
        {
            InitializeComponent();
            
            // The catalog has to be built after InitializeComponent, because the designer code
            // assigns an empty catalog. It is applied to the combo below.
            DefaultColorCatalog =
                new Color[]
                {
                    Color.White,
                    Color.Green,
                    Color.Lime,
                    Color.Navy,
                    Color.Blue,
                    Color.Yellow,
                    Color.Fuchsia,
                    Color.Aqua,
                    Color.Olive,
                    Color.Purple,
                    Color.Teal,
                }
                .Select(ToNamedColor)
                .ToArray();

            // The combo items carry Text/Value pairs, so SelectedValue is the ScreensaverDelay
            // enum value itself.
            var apagadoPantallaBindable = ResourceManager
               .GetBindableFromEnum<ScreensaverDelay>();
            // The list is bound before DisplayMember and ValueMember are set; any selection event
            // raised here reaches Control_AlgoCambio while no controller is set yet.
            _cboxApagadoPantalla.DataSource = apagadoPantallaBindable.Get();
            _cboxApagadoPantalla.DisplayMember = "Text";
            _cboxApagadoPantalla.ValueMember = "Value";

            _chkBloqueoCanales.CheckedChanged += _chkBloqueo_CheckedChanged;
            _chkBloqueoMenu.CheckedChanged += _chkBloqueo_CheckedChanged;
            _chkBloqueoVolumen.CheckedChanged += _chkBloqueo_CheckedChanged;

            // WinForms binding listens for the HayBloqueosSeleccionadosChanged event, matched by
            // name, to re-read the property. So the key box is enabled only while at least one
            // lock checkbox is ticked.
            _txmaskClave.DataBindings.Add("Enabled", this, "HayBloqueosSeleccionados");
            // The label's visibility follows its combo, so hiding an unsupported option also
            // removes its caption. The same pattern is used for boot mode and screen-off delay
            // below.
            _lbColorBotonOnOff.DataBindings.Add("Visible", _cboxColorBotonOnOff, "Visible");

            _cboxColorBotonOnOff.ColorCatalog = DefaultColorCatalog;
            // The handler is attached only after the catalog is assigned, so any selection made
            // while the catalog is filled does not reach SetBotonColorForDrawingColor.
            _cboxColorBotonOnOff.SelectedColorChanged += _colorComboboxBotonOnOff_SelectedColorChanged;

            // Only these three modes can be chosen. Unknown is never listed and is only reported
            // when nothing is selected.
            var modoArranqueBindable = new BindableValueList<DeviceBootMode>();
            // These captions are fetched once, here; LoadCultureResources does not refresh them.
            modoArranqueBindable.Add(GetString("enum.Evbeto.AIP.DeviceBootMode.PlugToTurnOn"), DeviceBootMode.PlugToTurnOn);
            modoArranqueBindable.Add(GetString("enum.Evbeto.AIP.DeviceBootMode.PushToTurnOn"), DeviceBootMode.PushToTurnOn);
            modoArranqueBindable.Add(GetString("enum.Evbeto.AIP.DeviceBootMode.LastState"), DeviceBootMode.LastState);

            _cboxModoArranque.DataSource = modoArranqueBindable.List;
            _cboxModoArranque.DisplayMember = "Text";
            _cboxModoArranque.ValueMember = "Value";

            _lbModoArranque.DataBindings.Add("Visible", _cboxModoArranque, "Visible");

            _lbApagadoPantalla.DataBindings.Add("Visible", _cboxApagadoPantalla, "Visible");

            // The field starts false, and the setter skips calls that don't change the value. This
            // explicit call is what hides the key box and its label at start-up.
            OnDebeIntroducirClaveBloqueoChanged();
        }

        /// <summary>
        /// The three lock checkboxes share this handler.
        /// </summary>
        private void _chkBloqueo_CheckedChanged(object sender, EventArgs e)
        {
            // The event is raised before the controller refresh, so the key box's Enabled state is
            // already current when the controller inspects the view.
            HayBloqueosSeleccionadosChanged?.Invoke(this, EventArgs.Empty);
            _controller.RefrescarCambios();
        }

        protected override void LoadCultureResources()
        {
            // The base is called first, and then the designer placeholder texts and the tooltip
            // are replaced with localized strings.
            base.LoadCultureResources();
            this._gboxBloqueo.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._gboxBloqueo.text");
            this._lbApagadoPantalla.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._lbApagadoPantalla.text");
            this._chkBloqueoCanales.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._chkbloqueocanales.text");
            this._chkBloqueoMenu.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._chkBloqueoMenu.text");
            this._chkBloqueoVolumen.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._chkBloqueoVolumen.text");
            this._lbClaveBloqueo.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._lbClaveBloqueo.Text");
            this._lbColorBotonOnOff.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._lbColorBotonOnOff.Text");
            this._lbModoArranque.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._lbModoArranque.Text");
            this._chkRecuperarUltimoCanal.Text = this.ResourceManager.GetString("ConfiguracionDispositivoFrm._chkRecuperarUltimoCanal.text");
            this._tooltip.SetToolTip(this._chkRecuperarUltimoCanal, this.ResourceManager.GetString("ConfiguracionDispositivoFrm._chkRecuperarUltimoCanal.tooltip"));
        }

        public void DisposeController()
        {
            // After this, Control_AlgoCambio and SetBotonColorForDrawingColor skip the refresh
            // through their null-conditional calls.
            _controller = null;
        }

        public void SetController(object controller)
        {
            // A direct cast, so an object that does not implement IGeneralController throws
            // InvalidCastException.
            _controller = (IGeneralController)controller;
        }

        private void Control_AlgoCambio(object sender, EventArgs e)
        {
            // The controller may not be set yet when controls raise change events during
            // initialization.
            _controller?.RefrescarCambios();
            return;
        }

        #region Colores Boton Control_LCN5000S

        private void OnColorBotonOnOffChanged()
        {
            // In the designer there is no catalog or device colour to show, so the combo is left
            // untouched.
            if (DesignMode)
                return;

            // Alpha is dropped, so colours are compared by RGB with full opacity. A catalog match
            // reuses that entry and its localized name. Any other colour gets a new entry named by
            // Color.Name, which for a non-known colour is its ARGB hex text.
            var color = Color.FromArgb(ColorBotonOnOff.R, ColorBotonOnOff.G, ColorBotonOnOff.B);
            // SingleOrDefault needs each catalog colour to have a distinct RGB value. The eleven
            // listed do, and a duplicate would make it throw. For example, RGB (0,128,0) matches
            // Color.Green and reuses its localized entry, while RGB (1,2,3) gets a new entry named
            // "ff010203".
            _cboxColorBotonOnOff.SelectedColor = DefaultColorCatalog
                .SingleOrDefault(nc => nc.ToArgb() == color.ToArgb())
                ?? new NamedColor(color, color.Name);
        }

        private void SetBotonColorForDrawingColor(Color color)
        {
            // Converts the chosen drawing colour into the device's button colour using RGB only.
            ColorBotonOnOff = ButtonColor.FromRGB(color.R, color.G, color.B);
            _controller?.RefrescarCambios();
        }

        private void _colorComboboxBotonOnOff_SelectedColorChanged(object sender, EventArgs e)
        {
            // Only the drawing colour of the selected entry is used; its display name is dropped.
            SetBotonColorForDrawingColor(_cboxColorBotonOnOff.SelectedColor.Color);
        }

        #endregion

        #region Errors

        private void OnErroresChanged()
        {
            // Old marks are cleared first, so a validation that now passes leaves no stale error
            // icon. Only the ClaveBloqueo key is mapped, and only its first message is shown.
            _errorProvider.Clear();
            if (!Errores.HasErrors)
                return;

            // ApplyError runs the callback with the messages stored under that key, and only the
            // first is attached to the key box.
            Errores.ApplyError("ClaveBloqueo", e => { _errorProvider.SetError(_txmaskClave, e.First()); });
        }

        private void OnDebeIntroducirClaveBloqueoChanged()
        {
            // The label and the key box are shown or hidden together.
            _txmaskClave.Visible = DebeIntroducirClaveBloqueo;
            _lbClaveBloqueo.Visible = DebeIntroducirClaveBloqueo;
        }
        #endregion

        private void _txmaskClave_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke and every programmatic Text change, so the controller
            // re-checks the key each time.
            _controller.RefrescarCambios();
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip and the error provider; the child controls are
            // released by base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout with a two-column outer table: the screen-off, boot-mode and colour
        /// rows, then the lock group and the last-channel checkbox spanning both columns. The two
        /// combos' SelectedIndexChanged and the last-channel CheckedChanged are wired here to
        /// Control_AlgoCambio, and the key box's TextChanged to its own handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel14 = new TableLayoutPanel();
            this._lbApagadoPantalla = new Label();
            this._cboxApagadoPantalla = new ComboBox();
            this._lbModoArranque = new Label();
            this._cboxModoArranque = new ComboBox();
            this._lbColorBotonOnOff = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._cboxColorBotonOnOff = new ColorComboBox();
            this._gboxBloqueo = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._picBloqueo = new PictureBox();
            this._chkBloqueoMenu = new CheckBox();
            this._txmaskClave = new MaskedTextBox();
            this._lbClaveBloqueo = new Label();
            this._chkBloqueoCanales = new CheckBox();
            this._chkBloqueoVolumen = new CheckBox();
            this._chkRecuperarUltimoCanal = new CheckBox();
            this._tooltip = new ToolTip(this.components);
            this._errorProvider = new ErrorProvider(this.components);
            this.tableLayoutPanel14.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._gboxBloqueo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this._picBloqueo)).BeginInit();
            ((ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel14
            // 
            this.tableLayoutPanel14.ColumnCount = 2;
            this.tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel14.Controls.Add(this._lbApagadoPantalla, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this._cboxApagadoPantalla, 1, 0);
            this.tableLayoutPanel14.Controls.Add(this._lbModoArranque, 0, 1);
            this.tableLayoutPanel14.Controls.Add(this._cboxModoArranque, 1, 1);
            this.tableLayoutPanel14.Controls.Add(this._lbColorBotonOnOff, 0, 2);
            this.tableLayoutPanel14.Controls.Add(this.flowLayoutPanel1, 1, 2);
            this.tableLayoutPanel14.Controls.Add(this._gboxBloqueo, 0, 3);
            this.tableLayoutPanel14.Controls.Add(this._chkRecuperarUltimoCanal, 0, 4);
            this.tableLayoutPanel14.Dock = DockStyle.Fill;
            this.tableLayoutPanel14.Location = new Point(0, 0);
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            this.tableLayoutPanel14.RowCount = 6;
            this.tableLayoutPanel14.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel14.Size = new Size(391, 338);
            this.tableLayoutPanel14.TabIndex = 0;
            // 
            // _lbApagadoPantalla
            // 
            this._lbApagadoPantalla.Anchor = AnchorStyles.Left;
            this._lbApagadoPantalla.AutoSize = true;
            this._lbApagadoPantalla.Location = new Point(10, 7);
            this._lbApagadoPantalla.Margin = new Padding(10, 0, 3, 0);
            this._lbApagadoPantalla.Name = "_lbApagadoPantalla";
            this._lbApagadoPantalla.Size = new Size(132, 13);
            this._lbApagadoPantalla.TabIndex = 1;
            this._lbApagadoPantalla.Text = "_APAGADO_PANTALLA_";
            // 
            // _cboxApagadoPantalla
            // 
            this._cboxApagadoPantalla.Anchor = AnchorStyles.Right;
            this._cboxApagadoPantalla.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboxApagadoPantalla.FormattingEnabled = true;
            this._cboxApagadoPantalla.Location = new Point(238, 3);
            this._cboxApagadoPantalla.Name = "_cboxApagadoPantalla";
            this._cboxApagadoPantalla.Size = new Size(150, 21);
            this._cboxApagadoPantalla.TabIndex = 0;
            this._cboxApagadoPantalla.SelectedIndexChanged += new EventHandler(this.Control_AlgoCambio);
            // 
            // _lbModoArranque
            // 
            this._lbModoArranque.Anchor = AnchorStyles.Left;
            this._lbModoArranque.AutoSize = true;
            this._lbModoArranque.Location = new Point(10, 34);
            this._lbModoArranque.Margin = new Padding(10, 0, 3, 0);
            this._lbModoArranque.Name = "_lbModoArranque";
            this._lbModoArranque.Size = new Size(119, 13);
            this._lbModoArranque.TabIndex = 5;
            this._lbModoArranque.Text = "_MODO_ARRANQUE_";
            // 
            // _cboxModoArranque
            // 
            this._cboxModoArranque.Anchor = AnchorStyles.Right;
            this._cboxModoArranque.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboxModoArranque.FormattingEnabled = true;
            this._cboxModoArranque.Location = new Point(176, 30);
            this._cboxModoArranque.Name = "_cboxModoArranque";
            this._cboxModoArranque.Size = new Size(212, 21);
            this._cboxModoArranque.TabIndex = 1;
            this._cboxModoArranque.SelectedIndexChanged += new EventHandler(this.Control_AlgoCambio);
            // 
            // _lbColorBotonOnOff
            // 
            this._lbColorBotonOnOff.Anchor = AnchorStyles.Left;
            this._lbColorBotonOnOff.AutoSize = true;
            this._lbColorBotonOnOff.Location = new Point(10, 61);
            this._lbColorBotonOnOff.Margin = new Padding(10, 0, 3, 0);
            this._lbColorBotonOnOff.Name = "_lbColorBotonOnOff";
            this._lbColorBotonOnOff.Size = new Size(148, 13);
            this._lbColorBotonOnOff.TabIndex = 3;
            this._lbColorBotonOnOff.Text = "_COLOR_BOTON_ON_OFF_";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this._cboxColorBotonOnOff);
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new Point(161, 54);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(230, 27);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // _cboxColorBotonOnOff
            // 
            this._cboxColorBotonOnOff.Anchor = AnchorStyles.Right;
            this._cboxColorBotonOnOff.ColorCatalog = new NamedColor[0];
            this._cboxColorBotonOnOff.DrawMode = DrawMode.OwnerDrawVariable;
            this._cboxColorBotonOnOff.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboxColorBotonOnOff.FormattingEnabled = true;
            this._cboxColorBotonOnOff.Location = new Point(77, 3);
            this._cboxColorBotonOnOff.Name = "_cboxColorBotonOnOff";
            this._cboxColorBotonOnOff.SampleMargin = 4;
            this._cboxColorBotonOnOff.Size = new Size(150, 21);
            this._cboxColorBotonOnOff.TabIndex = 0;
            // 
            // _gboxBloqueo
            // 
            this._gboxBloqueo.AutoSize = true;
            this._gboxBloqueo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel14.SetColumnSpan(this._gboxBloqueo, 2);
            this._gboxBloqueo.Controls.Add(this.tableLayoutPanel1);
            this._gboxBloqueo.Dock = DockStyle.Top;
            this._gboxBloqueo.Location = new Point(10, 84);
            this._gboxBloqueo.Margin = new Padding(10, 3, 3, 3);
            this._gboxBloqueo.Name = "_gboxBloqueo";
            this._gboxBloqueo.Size = new Size(378, 117);
            this._gboxBloqueo.TabIndex = 3;
            this._gboxBloqueo.TabStop = false;
            this._gboxBloqueo.Text = "_BLOQUEO_";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._picBloqueo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._chkBloqueoMenu, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._txmaskClave, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._lbClaveBloqueo, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._chkBloqueoCanales, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._chkBloqueoVolumen, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(372, 98);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // _picBloqueo
            // 
            this._picBloqueo.Anchor = AnchorStyles.Right;
            this._picBloqueo.Location = new Point(339, 3);
            this._picBloqueo.Name = "_picBloqueo";
            this._picBloqueo.Size = new Size(30, 20);
            this._picBloqueo.TabIndex = 8;
            this._picBloqueo.TabStop = false;
            // 
            // _chkBloqueoMenu
            // 
            this._chkBloqueoMenu.Anchor = AnchorStyles.Left;
            this._chkBloqueoMenu.AutoSize = true;
            this._chkBloqueoMenu.Location = new Point(3, 4);
            this._chkBloqueoMenu.Name = "_chkBloqueoMenu";
            this._chkBloqueoMenu.Size = new Size(128, 17);
            this._chkBloqueoMenu.TabIndex = 0;
            this._chkBloqueoMenu.Text = "_BLOQUEO_MENU_";
            this._chkBloqueoMenu.UseVisualStyleBackColor = true;
            // 
            // _txmaskClave
            // 
            this._txmaskClave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._txmaskClave.Location = new Point(158, 75);
            this._txmaskClave.Mask = "0000";
            this._txmaskClave.Name = "_txmaskClave";
            this._txmaskClave.Size = new Size(42, 20);
            this._txmaskClave.TabIndex = 3;
            this._txmaskClave.TextChanged += new EventHandler(this._txmaskClave_TextChanged);
            // 
            // _lbClaveBloqueo
            // 
            this._lbClaveBloqueo.Anchor = AnchorStyles.Left;
            this._lbClaveBloqueo.AutoSize = true;
            this._lbClaveBloqueo.Location = new Point(3, 78);
            this._lbClaveBloqueo.Name = "_lbClaveBloqueo";
            this._lbClaveBloqueo.Size = new Size(116, 13);
            this._lbClaveBloqueo.TabIndex = 7;
            this._lbClaveBloqueo.Text = "_CLAVE_NUMERICA_";
            // 
            // _chkBloqueoCanales
            // 
            this._chkBloqueoCanales.Anchor = AnchorStyles.Left;
            this._chkBloqueoCanales.AutoSize = true;
            this._chkBloqueoCanales.Location = new Point(3, 52);
            this._chkBloqueoCanales.Name = "_chkBloqueoCanales";
            this._chkBloqueoCanales.Size = new Size(145, 17);
            this._chkBloqueoCanales.TabIndex = 2;
            this._chkBloqueoCanales.Text = "_BLOQUEO_CANALES_";
            this._chkBloqueoCanales.UseVisualStyleBackColor = true;
            // 
            // _chkBloqueoVolumen
            // 
            this._chkBloqueoVolumen.Anchor = AnchorStyles.Left;
            this._chkBloqueoVolumen.AutoSize = true;
            this._chkBloqueoVolumen.Location = new Point(3, 29);
            this._chkBloqueoVolumen.Name = "_chkBloqueoVolumen";
            this._chkBloqueoVolumen.Size = new Size(149, 17);
            this._chkBloqueoVolumen.TabIndex = 1;
            this._chkBloqueoVolumen.Text = "_BLOQUEO_VOLUMEN_";
            this._chkBloqueoVolumen.UseVisualStyleBackColor = true;
            // 
            // _chkRecuperarUltimoCanal
            // 
            this._chkRecuperarUltimoCanal.AutoSize = true;
            this.tableLayoutPanel14.SetColumnSpan(this._chkRecuperarUltimoCanal, 2);
            this._chkRecuperarUltimoCanal.Location = new Point(10, 207);
            this._chkRecuperarUltimoCanal.Margin = new Padding(10, 3, 3, 3);
            this._chkRecuperarUltimoCanal.Name = "_chkRecuperarUltimoCanal";
            this._chkRecuperarUltimoCanal.Size = new Size(193, 17);
            this._chkRecuperarUltimoCanal.TabIndex = 4;
            this._chkRecuperarUltimoCanal.Text = "_RECUPERAR_ULTIMO_CANAL_";
            this._chkRecuperarUltimoCanal.UseVisualStyleBackColor = true;
            this._chkRecuperarUltimoCanal.CheckedChanged += new EventHandler(this.Control_AlgoCambio);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // GeneralPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel14);
            this.Name = "GeneralPage";
            this.Size = new Size(391, 338);
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this._gboxBloqueo.ResumeLayout(false);
            this._gboxBloqueo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this._picBloqueo)).EndInit();
            ((ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
