/*
 * CRUD contract for scenes: list all, get, create from NewScene, and update or delete by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IScenesClient
  {
    Task<IReadOnlyCollection<Scene>> GetAll();

    Task<Scene> Get(string sceneId);

    Task<Scene> CreateNew(NewScene newScene);

    Task Delete(string sceneId);

    Task Update(string sceneId, NewScene scene);
  }
}
