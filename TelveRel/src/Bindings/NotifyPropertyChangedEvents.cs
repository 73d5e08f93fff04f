/*
 * Register installs a type description provider over the one for object, once per process and only
 * under Mono. That provider wraps the descriptor of every INotifyPropertyChanged instance, so its
 * event list gains a Changed event for each property that lacks one. Adding a handler to such an
 * event subscribes a filtering PropertyChanged handler. The handler is kept in a static table
 * keyed by component, property and handler, so removing the same handler later finds it and
 * unsubscribes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TelveRel.Bindings
{
    /// <summary>
    /// Mono's Windows Forms bindings follow a source property only through a "PropertyChanged"-named
    /// event of the source ("OcupadoChanged" for Ocupado), not through INotifyPropertyChanged as
    /// .NET does. Under Mono this gives every INotifyPropertyChanged object those events, raised
    /// from its PropertyChanged, so bound controls follow its properties.
    /// </summary>
    public static class NotifyPropertyChangedEvents
    {
        private static readonly object s_lock = new object();
        private static bool s_registered;

        public static void Register()
        {
            lock (s_lock)
            {
                // The Mono.Runtime type is present only under Mono, so on .NET nothing is
                // installed; the flag stops a second call from stacking another provider over the
                // first.
                if (s_registered || Type.GetType("Mono.Runtime") == null)
                    return;
                s_registered = true;
                // The current provider of object becomes the parent, so every descriptor still
                // comes from it and this provider only wraps the results.
                TypeDescriptor.AddProvider(new Provider(TypeDescriptor.GetProvider(typeof(object))), typeof(object));
            }
        }

        private class Provider : TypeDescriptionProvider
        {
            public Provider(TypeDescriptionProvider parent) : base(parent)
            {
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                var descriptor = base.GetTypeDescriptor(objectType, instance);
                // For type-only lookups instance is null, so the unwrapped descriptor is returned.
                return instance is INotifyPropertyChanged ? new Descriptor(descriptor) : descriptor;
            }
        }

        private class Descriptor : CustomTypeDescriptor
        {
            public Descriptor(ICustomTypeDescriptor parent) : base(parent)
            {
            }

            public override EventDescriptorCollection GetEvents() => WithChangeEvents(base.GetEvents());

            public override EventDescriptorCollection GetEvents(Attribute[] attributes) => WithChangeEvents(base.GetEvents(attributes));

            private EventDescriptorCollection WithChangeEvents(EventDescriptorCollection events)
            {
                // These are the names of the events the type already has, so a real event such as
                // OcupadoChanged is kept and no second one is added beside it.
                var names = new HashSet<string>(events.Cast<EventDescriptor>().Select(e => e.Name));
                var added = GetProperties().Cast<PropertyDescriptor>()
                    .Where(p => !names.Contains(p.Name + "Changed"))
                    .Select(p => (EventDescriptor)new ChangeEvent(p.Name));
                // The collection is built read-only from the existing events followed by the added
                // ones.
                return new EventDescriptorCollection(events.Cast<EventDescriptor>().Concat(added).ToArray(), true);
            }
        }

        private class ChangeEvent : EventDescriptor
        {
            // Descriptors are built anew on each lookup, so the handlers are kept by component,
            // property and handler.
            private static readonly Dictionary<Tuple<object, string, Delegate>, PropertyChangedEventHandler> s_handlers
                = new Dictionary<Tuple<object, string, Delegate>, PropertyChangedEventHandler>();

            private readonly string _property;

            public ChangeEvent(string property) : base(property + "Changed", null)
            {
                _property = property;
            }

            public override Type ComponentType => typeof(INotifyPropertyChanged);

            public override Type EventType => typeof(EventHandler);

            public override bool IsMulticast => true;

            public override void AddEventHandler(object component, Delegate value)
            {
                // The wrapper turns PropertyChanged into the plain EventHandler the binding gave;
                // a null or empty PropertyName means every property changed, so it fires too.
                PropertyChangedEventHandler handler = (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _property)
                        ((EventHandler)value)(s, EventArgs.Empty);
                };
                // The wrapper is recorded under the same key that RemoveEventHandler builds, since
                // the binding passes back only its own delegate.
                lock (s_handlers)
                    s_handlers[Tuple.Create(component, _property, value)] = handler;
                ((INotifyPropertyChanged)component).PropertyChanged += handler;
            }

            public override void RemoveEventHandler(object component, Delegate value)
            {
                var key = Tuple.Create(component, _property, value);
                PropertyChangedEventHandler handler;
                lock (s_handlers)
                {
                    // A handler that was never added leaves the component untouched.
                    if (!s_handlers.TryGetValue(key, out handler))
                        return;
                    s_handlers.Remove(key);
                }
                ((INotifyPropertyChanged)component).PropertyChanged -= handler;
            }
        }
    }
}
