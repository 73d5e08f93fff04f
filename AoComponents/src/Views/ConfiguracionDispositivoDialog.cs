/*
 * Shows one device's configuration as a name box above a tab strip of page controllers, with
 * Accept, Cancel and Apply buttons at the bottom. The view holds no logic of its own: name edits
 * and button clicks go to the controller held as InnerController, and state comes back in through
 * the properties. HayCambios switches Apply on and off, ControladoresPagina fills the tabs, and
 * the selected page is read and set through the tab control.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.Controllers.ConfiguracionDispositivo;

namespace AoComponents.Views
{
    /// <summary>
    /// The configuration of one device: its name and one tab per page controller that applies to
    /// it. Apply is enabled while there are changes.
    /// </summary>
    public class ConfiguracionDispositivoDialog : DialogBase, IConfiguracionDispositivoView
    {
        private readonly Label _lbNombre = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        /// <summary>
        /// The name typed by the user is capped at 32 characters.
        /// </summary>
        private readonly TextBox _txNombre = new TextBox { Name = "_txNombre", Dock = DockStyle.Fill, MaxLength = 32 };
        private readonly TelveRel.Winforms.TabControl _tabPaginas = new TelveRel.Winforms.TabControl { Dock = DockStyle.Fill };
        private readonly Button _btAceptar = new Button { Name = "_btAceptar", AutoSize = true };
        private readonly Button _btCancelar = new Button { Name = "_btCancelar", AutoSize = true };
        /// <summary>
        /// Apply starts disabled and only the HayCambios setter enables it.
        /// </summary>
        private readonly Button _btAplicar = new Button { Name = "_btAplicar", AutoSize = true, Enabled = false };
        /// <summary>
        /// Starts as an empty array rather than null, so the getter has something to return before
        /// any pages are set.
        /// </summary>
        private IConfiguracionPage[] _controladoresPagina = new IConfiguracionPage[0];
        /// <summary>
        /// Backs HayCambios and always matches Apply's enabled state, since both are written
        /// together in the setter.
        /// </summary>
        private bool _hayCambios;

        public ConfiguracionDispositivoDialog()
        {
            // Column 0 sizes to the label, and column 1 takes 100% of the remaining width so the
            // name box stretches with the dialog.
            var cabecera = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            cabecera.ColumnStyles.Add(new ColumnStyle());
            cabecera.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            cabecera.Controls.Add(_lbNombre, 0, 0);
            cabecera.Controls.Add(_txNombre, 1, 0);
            // With RightToLeft flow the first control added sits at the right edge, so on screen
            // the buttons read Aceptar, Cancelar, Aplicar from left to right.
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            botones.Controls.Add(_btAplicar);
            botones.Controls.Add(_btCancelar);
            botones.Controls.Add(_btAceptar);
            // The Fill control is added first because WinForms docks from the last added control
            // to the first: the buttons and header claim their edges before the tabs fill what is
            // left.
            Controls.Add(_tabPaginas);
            Controls.Add(cabecera);
            Controls.Add(botones);

            Padding = new Padding(8);
            ClientSize = new Size(480, 580);
            MinimumSize = new Size(420, 400);
            ShowInTaskbar = false;
            ShowIcon = false;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btAceptar;

            // The ?. lets name changes made while no controller is attached pass without a call;
            // the button handlers below assume a controller is present.
            _txNombre.TextChanged += (s, e) => Controller?.RefrescarCambios();
            _btAceptar.Click += (s, e) => Controller.Aceptar();
            _btCancelar.Click += (s, e) => Controller.Cancelar();
            _btAplicar.Click += (s, e) => Controller.Aplicar();
        }

        /// <summary>
        /// Null when no controller is attached or when it is not an
        /// IConfiguracionDispositivoController.
        /// </summary>
        public IConfiguracionDispositivoController Controller => InnerController as IConfiguracionDispositivoController;

        public string NombreDispositivo
        {
            get { return _txNombre.Text; }
            set { _txNombre.Text = value; }
        }

        public bool AplicarVisible
        {
            set { _btAplicar.Visible = value; }
        }

        /// <summary>
        /// Hiding Apply through AplicarVisible does not touch this flag; it only ever changes
        /// Apply's enabled state.
        /// </summary>
        public bool HayCambios
        {
            get { return _hayCambios; }
            set
            {
                _hayCambios = value;
                _btAplicar.Enabled = value;
            }
        }

        public IConfiguracionPage[] ControladoresPagina
        {
            get { return _controladoresPagina; }
            set
            {
                // A null page list becomes an empty one, so neither the getter nor the tab control
                // is handed null.
                _controladoresPagina = value ?? new IConfiguracionPage[0];
                _tabPaginas.DataSource = _controladoresPagina;
            }
        }

        /// <summary>
        /// The selection lives in the tab control; the cast gives null when the selected controller
        /// is not an IConfiguracionPage.
        /// </summary>
        public IConfiguracionPage ControladorSeleccionado
        {
            get { return _tabPaginas.ControladorSeleccionado as IConfiguracionPage; }
            set { _tabPaginas.ControladorSeleccionado = value; }
        }

        /// <summary>
        /// The base resources are loaded first, then the title, label and button texts are read
        /// again for the current culture.
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            Text = GetString("common.configuracion");
            _lbNombre.Text = GetString("common.nombre");
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
            _btAplicar.Text = GetString("common.aplicar");
        }
    }
}
