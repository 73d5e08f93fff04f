/*
 * Drives one row of the transfer list for a single transfer. The constructor hooks the transfer's
 * progress and state events, and OnFinalizing unhooks them. Each time a view is attached, the
 * transfer's Accept receives this controller as an ITransferVisitor, and its Visit methods fill in
 * the row's description. The row's state and progress are then set. The cancel, start and pause
 * commands are forwarded straight to the transfer.
 */
using Evbeto.AIP;
using AoComponents.Services;
using AoComponents.Views.Panels;
using TelveRel;
using System;

namespace AoComponents.Controllers
{
    public class ListaTransferenciasItemController : BaseViewController<IListaTransferenciasItemView>, IListaTransferenciasItemController, ITransferVisitor
    {
        private readonly IRepositorioDispositivos _repoDispositivos = IocContainer.Current.Resolve<IRepositorioDispositivos>();
        private readonly ITransfer _transferencia;

        public ListaTransferenciasItemController(ITransfer transferencia)
        {
            _transferencia = transferencia;
            // Events are hooked before any view is attached, and they stay hooked until
            // OnFinalizing.
            EngancharEventos();
        }

        public Guid Id
        {
            get
            {
                return _transferencia.Id;
            }
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            // Runs on every view change, so a newly attached view receives the description, state
            // and progress all at once.
            CargaInicialDeVista();
        }

        private void CargaInicialDeVista()
        {
            // Accept comes first so the description is in place before the state and progress are
            // shown.
            _transferencia.Accept(this);
            ActualizarEstadoEnVista();
            View.ActualizarProgreso(_transferencia.Progress);
        }

        protected override void OnFinalizing()
        {
            base.OnFinalizing();
            DesengancharEventos();
        }

        private void EngancharEventos()
        {
            _transferencia.ProgressChanged += _transferencia_ProgresoChanged;
            _transferencia.StateChanged += _transferencia_EstadoChanged;
        }

        private void DesengancharEventos()
        {
            _transferencia.ProgressChanged -= _transferencia_ProgresoChanged;
            _transferencia.StateChanged -= _transferencia_EstadoChanged;
        }

        private void _transferencia_ProgresoChanged(object sender, EventArgs e)
        {
            View.ActualizarProgreso(_transferencia.Progress);
        }

        private void _transferencia_EstadoChanged(object sender, EventArgs e)
        {
            ActualizarEstadoEnVista();
        }

        private void ActualizarEstadoEnVista()
        {
            // Each listed state maps to its own view setup; any other state value falls through to
            // the error setup.
            switch (_transferencia.State)
            {
                case TransferState.Canceled:
                    View.ConfigurarEstadoCancelado();
                    break;
                case TransferState.Paused:
                    View.ConfigurarEstadoPausado();
                    break;
                case TransferState.Queued:
                    View.ConfigurarEstadoEnCola();
                    break;
                case TransferState.InProgress:
                    View.ConfigurarEstadoTransfiriendo();
                    break;
                case TransferState.Completed:
                    View.ConfigurarEstadoTerminado();
                    break;
                default:
                    View.ConfigurarEstadoError();
                    break;
            }
        }

        private string GetNombreDispositivoDestino()
        {
            // The device is looked up by the MAC the transfer carries, and its Name is read
            // directly from the result.
            var dispositivo = IocContainer.Current.Resolve<IRepositorioDispositivos>().DispositivoByMac(_transferencia.Mac);
            return dispositivo.Name;
        }

        public void Cancelar()
        {
            _transferencia.Cancel();
        }

        public void Iniciar()
        {
            _transferencia.Start();
        }

        public void Pausar()
        {
            _transferencia.Pause();
        }

        public void VisitAudioUpload(string pathOrigen, string destino)
        {
            // For an audio upload, the row shows the device name and the remote destination.
            View.ConfigurarEnvioAudio(GetNombreDispositivoDestino(), destino);
        }

        public void VisitUpdateUpload(string pathOrigen, string version)
        {
            // For an update upload, the row shows the device name and the version being sent.
            View.ConfigurarEnvioActualizacion(GetNombreDispositivoDestino(), version);
        }

        public void VisitAudioDownload(string origen, string pathDestino)
        {
            // For a download, the row shows the device name and the remote origin.
            View.ConfigurarDescargaAudio(GetNombreDispositivoDestino(), origen);
        }
    }
}
