/*
 * Two channel source kinds, Folder (0) and Url (1).
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum ChannelSourceType
  {
    Folder,
    Url
  }
}
