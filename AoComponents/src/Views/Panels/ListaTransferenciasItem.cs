using System;
using System.Drawing;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.UI;
using TelveRel;

namespace AoComponents.Views.Panels
{
    /// <summary>
    ///     Vista para el formulario de lista de transferencias.
    /// </summary>
    public partial class ListaTransferenciasItem : UserControlBase, IListaTransferenciasItemView
    {
        /// <summary>
        ///     Color en el que se representará el progress bar.
        /// </summary>
        private Color _foreColorProgressbar;

        /// <summary>
        ///     Referencia al controlador.
        /// </summary>
        private IListaTransferenciasItemController _controller;

        /// <summary>
        /// Each transfer row is driven by its controller; the Configurar* methods reset every
        /// button, the finished icon and the bar colour, so any state can follow any other.
        /// </summary>
        public ListaTransferenciasItem()
        {
            InitializeComponent();

            // The designer colour is kept before any state change, since the error state paints
            // the bar red and the other states restore this value.
            _foreColorProgressbar = _progressBar.ForeColor;
        }

        /// <summary>
        ///     Desasigna el controlador de la vista.
        /// </summary>
        public void DisposeController()
        {
            _controller = null;
        }

        /// <summary>
        ///     Asigna el controlador a la vista.
        /// </summary>
        /// <param name="controller">Controlador.</param>
        public void SetController(Object controller)
        {
            // A controller of another type leaves the field null, and the button handlers below
            // then throw on click.
            _controller = controller as IListaTransferenciasItemController;
        }

        /// <summary>
        ///     Cambia la vista en estado pausado.
        /// </summary>
        public void ConfigurarEstadoPausado()
        {
            // Paused shows start and stop only; pause stays hidden because the transfer is not
            // running.
            _btParar.Visible = true;
            _btIniciar.Visible = true;
            _btPausar.Visible = false;
            _btReintentar.Visible = false;
            _picEstadoTerminado.Image = null;
            _picEstadoTerminado.Visible = false;
            _progressBar.ForeColor = _foreColorProgressbar;
        }

        /// <summary>
        ///     Cambia la vista en estado transfiriendo.
        /// </summary>
        public void ConfigurarEstadoTransfiriendo()
        {
            _btParar.Visible = true;
            _btIniciar.Visible = false;
            _btPausar.Visible = true;
            _btReintentar.Visible = false;
            _picEstadoTerminado.Image = null;
            _picEstadoTerminado.Visible = false;
            _progressBar.ForeColor = _foreColorProgressbar;
        }

        /// <summary>
        ///     Cambia la vista en estado terminado.
        /// </summary>
        public void ConfigurarEstadoTerminado()
        {
            _btParar.Visible = false;
            _btIniciar.Visible = false;
            _btPausar.Visible = false;
            _btReintentar.Visible = false;
            // The designer image is replaced here; the finished and error states are the only ones
            // that show the status picture.
            _picEstadoTerminado.Image = Properties.Resources.gThumbConectado;
            _picEstadoTerminado.Visible = true;
            _progressBar.ForeColor = _foreColorProgressbar;
        }

        /// <summary>
        ///     Cambia la vista en estado cancelado.
        /// </summary>
        public void ConfigurarEstadoCancelado()
        {
            _btParar.Visible = false;
            _btIniciar.Visible = false;
            _btPausar.Visible = false;
            // Cancelled and error both offer only retry, which calls the same controller start as
            // the start button.
            _btReintentar.Visible = true;
            _picEstadoTerminado.Image = null;
            _picEstadoTerminado.Visible = false;
            _progressBar.ForeColor = _foreColorProgressbar;
        }

        /// <summary>
        ///     Cambia la vista en estado de error.
        /// </summary>
        public void ConfigurarEstadoError()
        {
            _btParar.Visible = false;
            _btIniciar.Visible = false;
            _btPausar.Visible = false;
            _btReintentar.Visible = true;
            _picEstadoTerminado.Image = Properties.Resources.gThumbError;
            _picEstadoTerminado.Visible = true;
            // Red marks the error on the bar; every other state resets the colour to the saved
            // one.
            _progressBar.ForeColor = Color.Red;
        }

        /// <summary>
        ///     Cambia la vista en estado encola.
        /// </summary>
        public void ConfigurarEstadoEnCola()
        {
            // Queued shows the pause button, as the transferring state does.
            _btParar.Visible = true;
            _btIniciar.Visible = false;
            _btPausar.Visible = true;
            _btReintentar.Visible = false;
            _picEstadoTerminado.Image = null;
            _picEstadoTerminado.Visible = false;
            _progressBar.ForeColor = _foreColorProgressbar;
        }

        /// <summary>
        ///     Actualiza el valor de la barra de progreso.
        /// </summary>
        /// <param name="porcentaje">Valor de la barra de porcentaje.</param>
        public void ActualizarProgreso(int porcentaje)
        {
            // ProgressBar throws when the value lies outside Minimum..Maximum, 0..100 by default,
            // so the caller must keep the percentage in range.
            _progressBar.Value = porcentaje;
        }

        /// <summary>
        /// The handlers assume a controller is set; after DisposeController a click throws.
        /// </summary>
        private void _btReintentar_Click(object sender, EventArgs e)
        {
            _controller.Iniciar();
        }

        private void _btParar_Click(object sender, EventArgs e)
        {
            _controller.Cancelar();
        }

        private void _btPausar_Click(object sender, EventArgs e)
        {
            _controller.Pausar();
        }

        private void _btIniciar_Click(object sender, EventArgs e)
        {
            _controller.Iniciar();
        }

        public void ConfigurarDescargaAudio( string nombreDispositivo, string nombreAudio )
        {
            _awesomeIcon.IconType = IconType.Download;
            _lbNombreDispositivo.Text = GetString( "listatransferenciasitem_descargando_desde_x" , nombreDispositivo );
            _lbNombreTransferencia.Text = nombreAudio;
        }
        
        public void ConfigurarEnvioAudio( string nombreDispositivo, string nombreAudio )
        {
            _awesomeIcon.IconType = IconType.Upload;
            _lbNombreDispositivo.Text = GetString( "listatransferenciasitem_enviando_a_x", nombreDispositivo );
            _lbNombreTransferencia.Text = nombreAudio;
        }

        public void ConfigurarEnvioActualizacion( string nombreDispositivo, string version )
        {
            _awesomeIcon.IconType = IconType.Wrench;
            _lbNombreDispositivo.Text = GetString( "listatransferenciasitem_actualizando_dispositivo_x", nombreDispositivo );
            // Both labels are localized here, with the version shown in place of an audio name.
            _lbNombreTransferencia.Text = GetString( "listatransferenciasitem_actualizando_version_x", version );
        }
    }
}
