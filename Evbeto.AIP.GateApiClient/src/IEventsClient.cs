/*
 * CRUD contract for events: list all, create from NewEvent, and update or delete by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IEventsClient
  {
    Task<IReadOnlyCollection<Event>> GetAll();

    Task<Event> CreateNew(NewEvent newMessage);

    Task Delete(string messageId);

    Task Update(string messageId, NewEvent message);
  }
}
