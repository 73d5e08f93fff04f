/*
 * A subject that bridges a delegate-typed event to its observers. The handler is attached when the
 * first observer subscribes and detached when the last one leaves, and each raise is forwarded
 * through OnNext.
 */
using System;
using System.Reflection;

namespace AoComponents.Reactive.Internal
{
    public class EventObservable<TDelegate, TArgs> : Subject<TArgs>
    {
        Action<TDelegate> _attach;
        Action<TDelegate> _unattach;
        /// <summary>
        /// Built once in the constructor, so the instance passed to unattach is the same one that
        /// was given to attach, and removing it from the event finds it.
        /// </summary>
        TDelegate _convertedDelegate;

        public bool IsAttached { get; private set; }

        public EventObservable(Action<TDelegate> attach, Action<TDelegate> unattach)
        {
            _attach = attach;
            _unattach = unattach;
            _convertedDelegate = ConvertDelegate<Action<object, TArgs>, TDelegate>(this_EventHandler);
        }

        protected override void OnFirstObserverAdded()
        {
            base.OnFirstObserverAdded();

            _attach(_convertedDelegate);
            IsAttached = true;
        }

        protected override void OnLastObserverRemoved()
        {
            base.OnLastObserverRemoved();

            _unattach(_convertedDelegate);
            IsAttached = false;
        }

        private void this_EventHandler(object sender, TArgs args)
        {
            OnNext(args);
        }

        static TTo ConvertDelegate<TFrom, TTo>(TFrom o)
        {
            MethodInfo mi = typeof(TFrom).GetMethod("Invoke");
            // Binds the Action's Invoke method to the Action itself, producing a TDelegate.
            // Construction throws if TDelegate's signature cannot bind to (object, TArgs).
            Delegate convertedDelegate = Delegate.CreateDelegate(typeof(TTo),
                                                                 o,
                                                                 mi);
            return (TTo)(object)convertedDelegate;
        }
    }
}
