/*
 * Defines an exception that carries a device MAC and a service name, with constructors that either
 * build a default message from both or take a caller-supplied message and an optional inner
 * exception.
 */
using System;
using System.Runtime.Serialization;

namespace AoComponents.Services.ServiceSelector
{
    [Serializable]
    public class DeviceServiceNotFoundException : Exception
    {
        /// <summary>
        /// Stored only privately; no member here exposes the MAC or the service name.
        /// </summary>
        private readonly string Mac;
        private readonly string ServiceName;

        /// <summary>
        /// For example, mac "A" and serviceName "B" give the message "Service B not found for A".
        /// </summary>
        public DeviceServiceNotFoundException(string mac, string serviceName) 
            : base("Service " + serviceName + " not found for " + mac)
        {
            Mac = mac;
            ServiceName = serviceName;
        }

        public DeviceServiceNotFoundException(string mac, string serviceName, string message)
            : base(message)
        {
            Mac = mac;
            ServiceName = serviceName;
        }

        public DeviceServiceNotFoundException(string mac, string serviceName, string message, Exception inner)
            : base(message, inner)
        {
            Mac = mac;
            ServiceName = serviceName;
        }

        /// <summary>
        /// Deserialization constructor; it hands the state only to the base Exception and leaves
        /// Mac and ServiceName null.
        /// </summary>
        protected DeviceServiceNotFoundException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        { }
    }
}
