/*
 * Fans each incoming message out to registered targets held by weak references, so registration
 * alone does not keep a target alive. Message dispatches under a lock on the reference list.
 * AddTarget and RemoveTarget calls made from a target's handler on the same thread re-enter that
 * lock, see the dispatching flag and are queued, then applied once the loop ends. The
 * SynchronizationContext captured at construction lets derived classes Post or Send work to that
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Evbeto.AIP.Private
{
    public abstract class MessageRootBase : IMessageSource
    {
        private List<WeakReference> _childrenReferences = new List<WeakReference>();
        /// <summary>
        /// Whatever context is current on the constructing thread. It may be null, and Post or Send
        /// would then throw NullReferenceException.
        /// </summary>
        private SynchronizationContext _context;
        private List<IMessageTarget> _childrenToBeAdded = new List<IMessageTarget>();
        private List<IMessageTarget> _childrenToBeRemoved = new List<IMessageTarget>();
        /// <summary>
        /// True only while Message loops over targets. Other threads block on the lock, so only
        /// same-thread re-entrant calls see it set.
        /// </summary>
        private bool _dispatchingMessage;

        protected ILogger Logger
        {
            get { return LoggerFactory.Instance.GetLogger(GetType()); }
        }

        public MessageRootBase()
        {
            _context = SynchronizationContext.Current;
        }

        public int ChildrenAliveCount
        {
            get
            {
                lock (_childrenReferences)
                {
                    return _childrenReferences.Count(child => child.IsAlive);
                }
            }
        }

        public virtual void Message(uint idEvento, uint param1, uint param2, uint idStream)
        {
            lock (_childrenReferences)
            {
                _dispatchingMessage = true;
                // Removes collected targets before the loop; IsAlive is still checked per entry
                // because a target can be collected in between.
                CleanUpDeadChildrenReferences();
                foreach (var childRef in _childrenReferences)
                {
                    if (!childRef.IsAlive) continue;
                    var child = childRef.Target as IMessageTarget;
                    if (child != null)
                        child.Message(idEvento, param1, param2, idStream);
                }

                _dispatchingMessage = false;
                // Queued additions are applied before queued removals, so a target added and then
                // removed during one dispatch ends up removed. A target queued for removal still
                // receives the current message if the loop reaches it.
                if (_childrenToBeAdded.Count > 0)
                {
                    foreach (var child in _childrenToBeAdded)
                        UnsafeAddTarget(child);
                    _childrenToBeAdded.Clear();
                }
                if (_childrenToBeRemoved.Count > 0)
                {
                    foreach (var child in _childrenToBeRemoved)
                        UnsafeRemoveTarget(child);
                    _childrenToBeRemoved.Clear();
                }
            }
        }

        private void UnsafeAddTarget(IMessageTarget target)
        {
            _childrenReferences.Add(new WeakReference(target));
        }

        private void UnsafeRemoveTarget(IMessageTarget target)
        {
            var toRemove = IndexOfAliveChild(target);
            if (toRemove < 0)
                return;
            _childrenReferences.RemoveAt(toRemove);
        }

        public void AddTarget(IMessageTarget newChild)
        {
            lock (_childrenReferences)
            {
                // Skips targets already registered and alive, compared by reference. Source is
                // assigned even when the add is deferred.
                if (ContainsAliveChild(newChild))
                    return;
                if (_dispatchingMessage)
                    _childrenToBeAdded.Add(newChild);
                else
                    UnsafeAddTarget(newChild);
                newChild.Source = this;
            }
        }

        public void RemoveTarget(IMessageTarget childToRemove)
        {
            lock (_childrenReferences)
            {
                if (!_dispatchingMessage)
                {
                    UnsafeRemoveTarget(childToRemove);
                    return;
                }
                _childrenToBeRemoved.Add(childToRemove);
            }
        }

        private bool ContainsAliveChild(IMessageTarget child)
        {
            var childRefIndex = IndexOfAliveChild(child);
            return childRefIndex >= 0;
        }

        private int IndexOfAliveChild(IMessageTarget child)
        {
            lock (_childrenReferences)
            {
                return _childrenReferences.FindIndex(childRef => childRef.IsAlive && childRef.Target == child);
            }
        }

        private void CleanUpDeadChildrenReferences()
        {
            var count = 0;
            lock (_childrenReferences)
            {
                // Walks backwards so RemoveAt does not shift entries not yet visited; the count is
                // logged after the lock is released.
                for (var i = _childrenReferences.Count - 1; i >= 0; i--)
                {
                    var childRef = _childrenReferences[i];
                    var child = childRef.Target as IMessageTarget;
                    if (!childRef.IsAlive || child == null)
                    {
                        _childrenReferences.RemoveAt(i);
                        count++;
                    }
                }
            }
            if (count > 0) Logger.DebugFormat("MessageRoot clean up {0} dead targets.", count);
        }

        /// <summary>
        /// Post queues the action on the captured context without waiting; Send runs it there and
        /// blocks until it returns.
        /// </summary>
        protected void Post(System.Action action)
        {
            _context.Post(_ => action(), null);
        }

        protected void Post<T>(System.Action<T> action, T arg)
        {
            _context.Post(_ => action(arg), null);
        }

        protected void Send(System.Action action)
        {
            _context.Send(_ => action(), null);
        }

        protected void Send<T>(System.Action<T> action, T arg)
        {
            _context.Send(_ => action(arg), null);
        }
    }
}
