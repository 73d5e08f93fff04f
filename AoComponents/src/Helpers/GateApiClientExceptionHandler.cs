using System;
using AoComponents.Services.Gate;
using Evbeto.AIP.GateApiClient;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.Helpers
{
    /// <summary>
    /// Tells the user why a request to an AIP-GATE failed: access denied, no response, the
    /// server's own message, or a generic error.
    /// </summary>
    public class GateApiClientExceptionHandler
    {
        private readonly IUserDialogService _dialogs;
        private readonly IStringResources _resources;

        public GateApiClientExceptionHandler(IUserDialogService dialogs, IStringResources resources)
        {
            _dialogs = dialogs;
            _resources = resources;
        }

        /// <summary>
        /// False when the exception doesn't come from the gate's client.
        /// </summary>
        public bool TryHandle(Exception ex)
        {
            if (ex is AggregateException aggregate)
                ex = aggregate.Flatten().InnerException;

            string mensaje;
            switch (ex)
            {
                case AuthorizationException _:
                case NoLoginException _:
                    mensaje = _resources.GetString("gateapiclient.accesodenegado.error");
                    break;
                case NoApiResponseException _:
                    mensaje = _resources.GetString("gateapiclient.sinrespuesta.error");
                    break;
                case ResourceLockedException _:
                case BadRequestException _:
                    mensaje = ex.Message;
                    break;
                case ApiException _:
                    mensaje = _resources.GetString("gateapiclient.desconocido.error");
                    break;
                default:
                    return false;
            }

            _dialogs.ShowAsteriskMessage(_resources.GetString("gateapiclient.error.title"), mensaje);
            return true;
        }
    }
}
