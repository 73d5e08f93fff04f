/*
 * A mutable record grouping an event with a device MAC, a sensor name, a stream ID and a
 * cancellation-requested flag that starts false.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services.Events
{
    class EventActivationData
    {
        public AoEvento Evento;
        public string Mac;
        public string SensorName;
        public uint StreamId;
        public bool CancelacionPedida = false;
    }
}
