/*
 * Event data carrying one SucesoFinito, set by the constructor and read-only after that.
 */
using System;
using AoComponents.Logging;

namespace AoComponents.Services
{
    public class ProxySucesoFinitoEventArgs : EventArgs
    {
        public ProxySucesoFinitoEventArgs(SucesoFinito suceso)
        {
            Suceso = suceso;
        }

        public SucesoFinito Suceso { get; }
    }
}
