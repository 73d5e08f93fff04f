using System;
using AoComponents.Reactive.Internal;

namespace AoComponents.Reactive
{
    public static class Observable
    {
        /// <summary>
        /// The event's arguments as values; the handler is attached while anyone observes.
        /// </summary>
        public static IObservable<TArgs> FromEvent<TDelegate, TArgs>(Action<TDelegate> addHandler, Action<TDelegate> removeHandler)
        {
            return new EventObservable<TDelegate, TArgs>(addHandler, removeHandler);
        }
    }
}
