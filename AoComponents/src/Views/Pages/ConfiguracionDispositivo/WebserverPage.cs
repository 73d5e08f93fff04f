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

            // The notice label sits inside tableLayoutPanel1, so it follows WebserverReady (which
            // also enables the panel) and not Visible, which would hide the label along with the
            // panel. FormatAsIsFalse inverts the value, so the notice shows only while not ready.
            // The bindings read WebserverReady, not the panel's Enabled: Mono disables the dialog,
            // and with it the panel's Enabled, while a modal dialog such as the users' is open.
            _lbWebserverNotReadyInfo.AddBinding("Visible", this, nameof(WebserverReady)).FormatAsIsFalse();
            // Each control's visibility follows WebserverReady, so the controls stay hidden until
            // it is set to true.
            _chkAuth.AddBinding("Visible", this, nameof(WebserverReady));
            _chkSsl.AddBinding("Visible", this, nameof(WebserverReady));
            _btCambiarUsuarios.AddBinding("Visible", this, nameof(WebserverReady));
            _btReiniciarServicio.AddBinding("Visible", this, nameof(WebserverReady));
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
        /// The single state that enables the panel and drives every visibility binding set up in
        /// the constructor.
        /// </summary>
        private bool _webserverReady;
        public bool WebserverReady
        {
            get => _webserverReady;
            set
            {
                tableLayoutPanel1.Enabled = value;
                SetProperty(ref _webserverReady, value);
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
