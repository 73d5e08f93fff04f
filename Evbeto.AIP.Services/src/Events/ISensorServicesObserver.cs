/*
 * Declares the SensorServiceAdded handler delegate and an observer that exposes its ISensorService
 * collection alongside that event.
 */
using System.Collections.Generic;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP.Services.Events
{
    public delegate void SensorServiceAddedEventHandler(object sender, SensorServiceAddedEventArgs e);

    public interface ISensorServicesObserver
    {
        IEnumerable<ISensorService> SensorServices { get; }
        event SensorServiceAddedEventHandler SensorServiceAdded;
    }
}
