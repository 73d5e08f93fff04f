/*
 * Chooses the audio file provider per device: local files by default, or the device's remote file
 * system when the device is known and connected.
 */
using AoComponents.Services.ServiceSelector;

namespace AoComponents.Services.ArchivosAudio
{
  public class ArchivosAudioServiceSelector : ServiceSelectorBase<IArchivosAudioProvider>
  {
    public ArchivosAudioServiceSelector(IRepositorioDispositivos repoDispositivos)
      : base(repoDispositivos, new ArchivosAudioLocales(), false)
    { }

    protected override IArchivosAudioProvider BuildService(string mac)
    {
      var device = GetDispositivo(mac);

      // A missing or disconnected device yields no remote provider.
      if (device == null || !device.IsConnected)
        return null;

      IArchivosAudioProvider proveedor =
        new ArchivosAudioAipGate(ServiceLocator.Instancia().Resolve<Evbeto.AIP.GateApiClient.IAipGateClient>(mac).FileSystem);
      return proveedor;
    }
  }
}
