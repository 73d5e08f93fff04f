/*
 * Event data carrying one SucesoPuntual, set by the constructor and read-only after that.
 */
using System;
using AoComponents.Logging;

namespace AoComponents.Services
{
    public class ProxySucesoPuntualEventArgs : EventArgs
    {
        public ProxySucesoPuntualEventArgs(SucesoPuntual suceso)
        {
            Suceso = suceso;
        }

        public SucesoPuntual Suceso { get; }
    }
}
