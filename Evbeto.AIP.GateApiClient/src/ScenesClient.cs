/*
 * Creates, reads, lists, updates and deletes scenes through the gate API connection. Creation
 * posts the new scene, reads the new id from the x-aip-id response header, and then fetches the
 * stored scene by that id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
    public class ScenesClient : ApiClient, IScenesClient
    {
        public const string NewMessageIdHeader = "x-aip-id";

        public ScenesClient(IApiConnection connection) : base(connection)
        {
        }

        public async Task<Scene> CreateNew(NewScene newScene)
        {
            var messageId = await Connection.PostForHeader(ApiUrls.CreateScene(), newScene, NewMessageIdHeader).ConfigureAwait(false);
            // Reading .Result on the GET task means a failing request throws an AggregateException
            // that wraps the error, not the error itself.
            var message = Connection.Get<Scene>(ApiUrls.SceneById(messageId)).Result;
            return message;
        }

        public Task Delete(string sceneId)
        {
            return Connection.Delete(ApiUrls.DeleteScene(sceneId));
        }

        public Task<Scene> Get(string sceneId)
        {
            return Connection.Get<Scene>(ApiUrls.SceneById(sceneId));
        }

        public async Task<IReadOnlyCollection<Scene>> GetAll()
        {
            var response = await Connection.Get<PagedResponse<Scene>>(ApiUrls.Scenes()).ConfigureAwait(false);
            // ReadOnlyCollection wraps the list without copying it. If Results is not an
            // IList<Scene> at runtime, the cast throws InvalidCastException.
            return new ReadOnlyCollection<Scene>((IList<Scene>)response.Results);
        }
        
        public Task Update(string sceneId, NewScene scene)
        {
            return Connection.Put(ApiUrls.UpdateScene(sceneId), scene);
        }
    }
}
