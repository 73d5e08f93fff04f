/*
 * Extends the generic player configuration with a screensaver delay, front control locks and
 * per-relay VoIP activation flags keyed by string, each changed through its own method.
 */
using System.Collections.Generic;

namespace Evbeto.AIP.Configurators
{
    public interface IPlayerConfigurator : IGenericPlayerConfigurator
    {
        ScreensaverDelay ScreenSaver { get; }
        FrontControlLocks FrontControlLocks { get; }

        IDictionary<string, bool> VoipRelayActivations { get; }

        void ClearFrontControlLocks();
        void SetFrontControlLocks(Keylock keylock, FrontControlLocks locks);
        void SetScreenSaver(ScreensaverDelay delay);
        void SetVoipRelaysActivations(IDictionary<string, bool> activations);
    }
}
