/*
 * Remembers a login user name per device MAC in application settings, under a key built from the
 * MAC. The name is converted to UTF-8 and then Base64 when saved, and back again when loaded.
 */
using System;
using System.Text;

namespace AoComponents.Services.Gate
{
  public class CredentialsStore
  {
    private readonly IApplicationSettings _applicationSettings = ServiceLocator.Instancia().Resolve<IApplicationSettings>();
    private string FormatNameKey(string mac) => "CrendentialsStore_" + mac + "_name";

    public void SaveUserName(string mac, string name)
    {
      var userBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(name));
      _applicationSettings.SetString(FormatNameKey(mac), userBase64);
    }

    public string LoadUserName(string mac)
    {
      var userBase64 = _applicationSettings.GetString(FormatNameKey(mac), "");
      return Encoding.UTF8.GetString(Convert.FromBase64String(userBase64));
    }
  }
}
