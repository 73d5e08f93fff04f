/*
 * Supplies credentials asynchronously and lets callers invalidate them.
 */
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface ICredentialsProvider
  {    
    Task<Credentials> GetCredentials();

    Task Invalidate();
  }
}
