/*
 * Controls a stream of online resources at a Uri location: it lists and adds resources, plays one
 * by position or Guid, and steps through them. Changes to the enabled flag, the current resource,
 * monitoring and the resource list are each signalled by a parameterless event.
 */
using System;
using System.Collections.Generic;

namespace Evbeto.AIP
{
    public interface IOnlineStreamPlayer : IStreamPlayer
    {
        Uri Location { get; }

        int ResourceCount { get; }
        IEnumerable<OnlineResource> Resources { get; }

        bool Enabled { get; set; }

        OnlineResource Current { get; }

        void AddResource(Uri location, string name);
        void PlayResource(int positinon);
        void PlayResource(Guid id);

        void Next();
        void Previous();

        bool MonitorEnabled { get; set; }

        event EventHandler MonitorEnabledChanged;
        event EventHandler EnabledChanged;
        event EventHandler CurrentChanged;
        event EventHandler ResourcesChanged;
    }
}
