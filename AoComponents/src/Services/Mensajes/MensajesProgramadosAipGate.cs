/*
 * Stores scheduled messages on a device through its gate client, converting between the client's
 * models and the application's MensajeProgramado. Reads, saves and deletes go to
 * Client.ScheduledMessages, and any exception they raise is replaced by a MensajesStoreException
 * that classifies access and response failures. Saving first fetches the current list to decide
 * between update and create. Device names for the converter are looked up by MAC in the device
 * repository.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Services.Mensajes
{
  public class MensajesProgramadosAipGate : IMensajesProgramadosStore
  {
    public readonly IAipGateClient Client;
    private readonly GateModelsConverter _modelsConverter;
    private readonly IRepositorioDispositivos _repositorioDispositivos;

    /// <summary>
    /// The service cannot be switched off. ServicioHabilitado always reads false and ignores
    /// writes.
    /// </summary>
    public bool SoportaDeshabilitarServicio => false;
    public bool ServicioHabilitado { get { return false; } set { } }

    /// <summary>
    /// A new info object is built on each read.
    /// </summary>
    public IMensajesProgramadosInfo Informacion =>
      new ProgramadosAipGateInfo()
      {
        SoportaDuracionLimite = true
      };

    public MensajesProgramadosAipGate(IAipGateClient aipGateClient, IRepositorioDispositivos repositorioDispositivos)
    {
      Client = aipGateClient;
      _repositorioDispositivos = repositorioDispositivos;
      _modelsConverter = new GateModelsConverter(GetNombrePorMac);
    }

    private string GetNombrePorMac(string mac)
    {
      // An unknown MAC or a device without a name gives an empty string instead of null.
      return _repositorioDispositivos.DispositivoByMac(mac)?.Name ?? "";
    }

    /// <summary>
    /// The catch wraps exceptions thrown by Delete, including a failure inside the returned task.
    /// </summary>
    public async Task BorrarAsync(string uid)
    {
      try
      {
        await Client.ScheduledMessages.Delete(uid);
      }
      catch (Exception apiException)
      {
        throw GetMensajesStoreException(apiException);
      }
    }

    public async Task GuardarAsync(AoComponents.Model.Messages.MensajeProgramado mensaje)
    {
      // Listing failures are already converted by GetMensajesAsync, so this call can stay outside
      // the try.
      var mensajes = await GetMensajesAsync();
      var gateModel = _modelsConverter.ToNewGateModel(mensaje);

      try
      {
        // A message whose ID matches one already on the device is updated in place; otherwise a
        // new one is created.
        if (mensajes.Any(m => m.ID == mensaje.ID))
        {
          await Client.ScheduledMessages.Update(mensaje.ID, gateModel);
        }
        else
        {
          await Client.ScheduledMessages.CreateNew(gateModel);
        }
      }
      catch (Exception apiException)
      {
        throw GetMensajesStoreException(apiException);
      }
    }

    public async Task<AoComponents.Model.Messages.MensajeProgramado[]> GetMensajesAsync()
    {
      try
      {
        return (from m in await Client.ScheduledMessages.GetAll().ConfigureAwait(false)
                select _modelsConverter.ToGoModel(m)).ToArray();
      }
      catch (Exception apiException)
      {
        throw GetMensajesStoreException(apiException);
      }
    }

    private static MensajesStoreException GetMensajesStoreException(Exception apiException)
    {
      // Authorization and missing-login failures map to AccessDenied, a missing API response maps
      // to NoResponse, and anything else becomes a generic store exception.
      if (apiException is AuthorizationException || apiException is AoComponents.Services.Gate.NoLoginException)
      {
        return new MensajesStoreException(MensajesStoreError.AccessDenied, "Messages store is not accesible");
      }

      if (apiException is NoApiResponseException)
      {
        return new MensajesStoreException(MensajesStoreError.NoResponse, $"Messages store does not response");
      }

      return new MensajesStoreException("Something was wrong with messages store");
    }

    class ProgramadosAipGateInfo : IMensajesProgramadosInfo
    {
      public bool SoportaDuracionLimite { get; set; }
    }
  }
}
