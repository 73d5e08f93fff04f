/*
 * Starts the AIP service hub from connection settings and reports failures to the user in message
 * boxes with localized text. A failed first attempt returns false, so the caller can offer another
 * connection through TryAlternativeOrCloseApp. That method exits the application when the user
 * declines or the retry fails. BeforeShowError runs before each message box.
 */
using AoComponents.Data.Settings;
using AoComponents.Localization;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using System;
using System.Windows.Forms;

namespace AoComponents.Helpers
{
    public class AipHubBootloader
    {
        private const string MessageBoxTitle = "AIP-GO";

        private readonly StringResourceManager _resources = new StringResourceManager();

        /// <summary>
        /// Invocada justo antes de mostrar cualquier mensaje de error previo a la salida de la aplicación. 
        /// Por ejemplo, eventos de hibernación o suspensión de dispositivo para detener la reproducción.
        /// </summary>
        public Action BeforeShowError { get; set; }

        /// <summary>
        /// The retry catches only AipInitializeException; any other exception thrown by the hub
        /// reaches the caller.
        /// </summary>
        public void TryAlternativeOrCloseApp(IServerConnectionConfiguration alternativeConnection)
        {
            try
            {
                BeforeShowError?.Invoke();
                // Only OK retries with the alternative connection; any other answer leads to the
                // failure message and exit.
                if(MessageBox.Show(_resources.GetString("aiphubbootloader_ask_alternative_config"), MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    AipServiceHub.InitializeServices(alternativeConnection);
                else
                    NotifyServicesBootFailedAndExit();
            }
            catch(AipInitializeException)
            {
                NotifyServicesBootFailedAndExit();
            }
        }

        public bool TryInitializeWith(ConexionSettings settings)
        {                                    
            // Maps the stored connection settings field by field onto the hub's configuration
            // type, casting TTL to int.
            var connection = new ServerConnectionConfiguration
            {
                MulticastGroup = settings.GrupoMulticast,
                BaseComunicationsPort = settings.PuertoComunicaciones,
                TTL = (int)settings.TTL,
                AltCommunicationsPortRange = settings.PuertosAlternativosComunicaciones,
                AltStreamsPortRange = settings.PuertosAlternativosCanales
            };

            return TryInitializeWith(connection);
        }

        public bool TryInitializeWith(IServerConnectionConfiguration serverConnection)
        {        
            try
            {
                AipServiceHub.InitializeServices(serverConnection);
                return true;
            }
            catch (AipInitializeException ex)
            {
                NotifyUserAboutError(ex.Error);
                return false;
            }
        }

        private string InitializationErrorToString(InitializationError error)
        {
            return _resources.GetStringEnum(error);
        }

        private void NotifyServicesBootFailedAndExit()
        {
            BeforeShowError?.Invoke();
            MessageBox.Show(_resources.GetString("aiphubbootloader_fail_and_exit"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Application.Exit asks the message loops to close and then returns, so code after
            // this call in the caller still runs.
            Application.Exit();
        }

        private void NotifyUserAboutError(InitializationError error)
        {
            BeforeShowError?.Invoke();
            MessageBox.Show(InitializationErrorToString(error), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
