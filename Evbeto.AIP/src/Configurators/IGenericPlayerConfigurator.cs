/*
 * Gathers what players share: a device connection, relays, digital sensors, a SIP client and
 * player feature checks, plus volumes, auto-volume parameters, latency and last-stream recovery.
 * Each setting is read through a get-only property and changed only through its matching Set
 * method.
 */
using System;

namespace Evbeto.AIP.Configurators
{
    public interface IGenericPlayerConfigurator : IConfigurableConnection, 
                                                  IConfigurator, 
                                                  IHasRelays, 
                                                  IHasDigitalSensors,
                                                  ISipClient,
                                                  IHaveSupport<PlayerFeatures>

    {
        IVolumeConfiguration Volumes { get; }
        IAutoVolumeParameters AutoVolumeParameters { get; }
        LatencyLevel Latency { get; }
        bool RecoverLastAudioStream { get; }        // Recupera la última stream antes de utilizar el VACCUM al encender el dispositivo


        void SetVolumes(IVolumeConfiguration volume);
        void SetAutoVolumeParameters(IAutoVolumeParameters link);
        void SetLatency(LatencyLevel level);
        void SetRecoverLastAudioStream(bool recover);

        /// <summary>
        /// A plain EventHandler carries no payload, so handlers must read the configurator's
        /// properties to see the new state.
        /// </summary>
        event EventHandler SplLinkChanged;
    }
}
