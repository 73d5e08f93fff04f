/*
 * Supplies login credentials for one device's gate address and caches the last ones the user
 * entered. GetCredentials returns the cached credentials if there are any. Otherwise it asks the
 * device whether authentication is on, returning anonymous credentials when it is off and showing
 * a login dialog prefilled from CredentialsStore when it is on. Concurrent callers share one
 * pending dialog task, and Invalidate clears the cache so the next call asks again.
 */
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;
using AoComponents.Reactive;
using AoComponents.Reactive.AIP;
using AoComponents.UI.Dialogs;
using TelveRel.Disposables;
using TelveRel.Localization;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AoComponents.Services.Gate
{
  public class GateCredentialsProvider : ICredentialsProvider
  {
    private readonly IStringResources StringResources =
    ServiceLocator.Instancia().Resolve<IStringResources>();

    /// <summary>
    /// Vamos a mantener un lock por si se activan varios procesos a la vez.
    /// </summary>
    private object _creadentialsDialogSyncRoot = new object();

    private Task<Credentials> _credentialsDialogCurrentTask;

    private CredentialsStore _store = new CredentialsStore();

    public GateCredentialsProvider(IDevice device, Uri address)
    {
      Device = device;
      Address = address;
    }

    public IDevice Device { get; }

    public string Ip => Address.Host;

    public int Port => Address.Port;

    public Uri Address { get; }

    public Credentials LastCredentials { get; private set; }

    public async Task<Credentials> GetCredentials()
    {
      if (LastCredentials != null)
      {
        return LastCredentials;
      }

      // Anonymous credentials are not cached, so each call made while authentication is off asks
      // the device again.
      if (await IsAuthDisabledAsync().ConfigureAwait(false))
      {
        return Credentials.Anonymous;
      }

      var credentials = await AskForUserAndPassword().ConfigureAwait(false);
      LastCredentials = credentials;

      return LastCredentials;
    }

    /// <summary>
    /// If the check faults, reading t.Result throws an AggregateException, so the returned task
    /// faults as well.
    /// </summary>
    private Task<bool> IsAuthDisabledAsync() => AipGateClient.FromAddress(Address).Authentication.IsAuthEnabled().ContinueWith(t => !t.Result);

    private Task<Credentials> AskForUserAndPassword()
    {
      lock (_creadentialsDialogSyncRoot)
      {
        // While a dialog task is still running, later callers get that same task instead of a
        // second dialog; a finished task, including a faulted one, is replaced.
        if (_credentialsDialogCurrentTask?.IsCompleted == false)
        {
          return _credentialsDialogCurrentTask;
        }

        _credentialsDialogCurrentTask = Task.Factory.StartNew(() =>
        {
          using (var dialog = new LoginDialog())
          {
            var loadedUserName = _store.LoadUserName(Device.MAC);

            dialog.GuardarUsuario = !string.IsNullOrEmpty(loadedUserName);
            dialog.UserName = loadedUserName;

            dialog.Text = StringResources.GetString("gatecredentialsprovider_login_title_x", Device.Name);

            dialog.ShowDialogAsync().Wait();

            if (dialog.DialogResult != DialogResult.OK)
            {
              // Cancelling faults the task with NoLoginException, which then surfaces from
              // GetCredentials, and LastCredentials stays unchanged.
              throw new NoLoginException(Device);
            }

            if (dialog.GuardarUsuario)
            {
              _store.SaveUserName(Device.MAC, dialog.UserName);
            }

            return new Credentials(dialog.UserName, dialog.Password);
          }
        });
        return _credentialsDialogCurrentTask;
      }
    }

    public Task Invalidate()
    {
      LastCredentials = null;
      return Task.CompletedTask;
    }
  }
}
