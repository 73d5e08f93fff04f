/*
 * CRUD contract for scheduled messages, plus a listing of active ones and a Cancel call that
 * returns a bool for the given message id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IScheduledMessagesClient
  {
    Task<IReadOnlyCollection<ScheduledMessage>> GetAll();
    Task<IReadOnlyCollection<ScheduledMessage>> GetAllActive();

    Task<ScheduledMessage> Get(string messageId);

    Task<ScheduledMessage> CreateNew(NewScheduledMessage newMessage);

    Task Delete(string messageId);

    Task Update(string messageId, NewScheduledMessage message);

    Task<bool> Cancel(string messageId);
  }
}
