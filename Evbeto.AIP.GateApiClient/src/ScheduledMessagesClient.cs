/*
 * Client for scheduled messages that maps each operation to an ApiUrls endpoint and hands the HTTP
 * call to the inherited Connection. Creation takes two calls: a POST whose response header carries
 * the new id, then a GET of that id. The listing methods unwrap the Results of a paged response
 * into a read-only collection, and Cancel turns a not-found error into false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
    public class ScheduledMessagesClient: ApiClient, IScheduledMessagesClient
    {
        public ScheduledMessagesClient(IApiConnection connection) : base(connection)
        {
        }

        public async Task<ScheduledMessage> CreateNew(NewScheduledMessage newMessage)
        {
            // The value of the x-aip-id header returned by the POST is the new message's id, which
            // then builds the lookup URL.
            var responseBody = await Connection.PostForHeader(ApiUrls.CreateScheduledMessage(), newMessage, NewMessageIdHeader).ConfigureAwait(false);
            return Connection.Get<ScheduledMessage>(ApiUrls.ScheduledMessage(responseBody)).Result;
        }

        public Task Delete(string messageId)
        {
            return Connection.Delete(ApiUrls.DeleteScheduledMessage(messageId));
        }

        public async Task<IReadOnlyCollection<ScheduledMessage>> GetAll()
        {
            var list = await Connection.Get<PagedResponse<ScheduledMessage>>(ApiUrls.ScheduledMessages()).ConfigureAwait(false);
            return new ReadOnlyCollection<ScheduledMessage>(list.Results);
        }

        public async Task<IReadOnlyCollection<ScheduledMessage>> GetAllActive()
        {
            var list = await Connection.Get<PagedResponse<ScheduledMessage>>(ApiUrls.ActiveScheduledMessages()).ConfigureAwait(false);
            return new ReadOnlyCollection<ScheduledMessage>(list.Results);
        }

        public Task<ScheduledMessage> Get(string messageId)
        {
            return Connection.Get<ScheduledMessage>(ApiUrls.ScheduledMessage(messageId));
        }

        public Task Update(string messageId, NewScheduledMessage message)
        {
            return Connection.Put(ApiUrls.EditScheduledMessage(messageId), message);
        }

        /// <summary>
        /// Returns true when the stop request succeeds and false when the API reports the message
        /// as not found; other errors propagate.
        /// </summary>
        public async Task<bool> Cancel(string messageId)
        {
            try
            {
                await Connection.Delete(ApiUrls.StopActiveScheduledMessage(messageId)).ConfigureAwait(false);
                return true;
            }
            catch (ResourceNotFoundException)
            {
                return false;
            }
        }

        public const string NewMessageIdHeader = "x-aip-id";
    }
}
