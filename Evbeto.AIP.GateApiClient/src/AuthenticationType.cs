/*
 * Three authentication kinds, Anonymous, Basic and Bearer, with default values 0 to 2.
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum AuthenticationType
  {
    Anonymous,
    Basic,
    Bearer
  }
}
