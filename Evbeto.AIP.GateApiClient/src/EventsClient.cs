/*
 * Client for creating, listing, updating and deleting events. Creation takes two steps: post the
 * event, read its id from a response header, then fetch the stored event by that id.
 */
namespace Evbeto.AIP.GateApiClient
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    public class EventsClient : ApiClient, IEventsClient
    {
        /// <summary>
        /// Name of the response header in which the server returns the id of a newly posted event.
        /// </summary>
        public const string NewEventId = "x-aip-id";

        public EventsClient(IApiConnection connection)
            : base(connection)
        {
        }

        public async Task<Event> CreateNew(NewEvent newEvent)
        {
            // The second request needs the id read from this header, so the two calls must run in
            // this order.
            var newEventId = await Connection.PostForHeader(ApiUrls.Events(), newEvent, NewEventId).ConfigureAwait(false);
            return await Connection.Get<Event>(ApiUrls.Events(newEventId));
        }

        public Task Delete(string eventId)
        {
            return Connection.Delete(ApiUrls.Events(eventId));
        }

        public async Task<IReadOnlyCollection<Event>> GetAll()
        {
            var events = await Connection.Get<PagedResponse<Event>>(ApiUrls.Events()).ConfigureAwait(false);
            return new ReadOnlyCollection<Event>(events.Results);
        }

        public Task Update(string eventId, NewEvent updatedEvent)
        {
            return Connection.Put(ApiUrls.Events(eventId), updatedEvent);
        }
    }
}
