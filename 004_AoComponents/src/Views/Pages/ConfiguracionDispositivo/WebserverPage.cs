using AoComponents.Controllers.ConfiguracionDispositivo;
using TelveRel.Bindings;
using TelveRel.Winforms;
using System;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public partial class WebserverPage : UserControlBase, IWebserverView
    {
        private IWebserverController _controller;

        public WebserverPage()
        {
            InitializeComponent();

            // The notice label sits inside tableLayoutPanel1, so it is driven by its Enabled flag
            // and not by Visible, which would hide the label along with the panel. FormatAsIsFalse
            // inverts the value, so the notice shows only while the panel is disabled.
            _lbWebserverNotReadyInfo.AddBinding("Visible", tableLayoutPanel1, nameof(tableLayoutPanel1.Enabled)).FormatAsIsFalse();
            // Each control's visibility follows the panel's Enabled flag, so the controls stay
            // hidden until WebserverReady is set to true.
            _chkAuth.AddBinding("Visible", tableLayoutPanel1, nameof(tableLayoutPanel1.Enabled));
            _chkSsl.AddBinding("Visible", tableLayoutPanel1, nameof(tableLayoutPanel1.Enabled));
            _btCambiarUsuarios.AddBinding("Visible", tableLayoutPanel1, nameof(tableLayoutPanel1.Enabled));
            _btReiniciarServicio.AddBinding("Visible", tableLayoutPanel1, nameof(tableLayoutPanel1.Enabled));
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            _chkSsl.Text = GetString("ConfiguracionDispositivoFrm._chkSSl.Text");
            _chkAuth.Text = GetString("ConfiguracionDispositivoFrm._chkAuth.Text");
            _btCambiarUsuarios.Text = GetString("ConfiguracionDispositivo._btCambiarUsuarios.Text");
            _btReiniciarServicio.Text = GetString("ConfiguracionDispositivo._btReiniciarServicio.Text");
            _lbWebserverNotReadyInfo.Text = GetString("ConfiguracionDispositivo.cargandoparametroswebserver.info");
        }

        public bool Auth
        {
            get => _chkAuth.Checked;
            set => _chkAuth.Checked = value;
        }
        public bool SSL
        {
            get => _chkSsl.Checked;
            set => _chkSsl.Checked = value;
        }

        /// <summary>
        /// Enabled on the panel is the single state that drives every visibility binding set up in
        /// the constructor.
        /// </summary>
        public bool WebserverReady
        {
            get => tableLayoutPanel1.Enabled;
            set
            {
                tableLayoutPanel1.Enabled = value;
            }
        }

        new public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            _controller = (IWebserverController)controller;
        }

        /// <summary>
        /// Both checkboxes share this handler, and it also runs when Auth or SSL is set in code, so
        /// the controller must be set before either property is assigned.
        /// </summary>
        private void Checkbox_CheckedChanged(object sender, EventArgs e)
        {
            _controller.RefrescarCambios();
        }

        private void _btCambiarUsuarios_Click(object sender, EventArgs e)
        {
            _controller.EditarUsuarios();
        }

        private void _btReiniciarServicio_Click(object sender, EventArgs e)
        {
            _controller.ReiniciarServicio();
        }
    }
}
