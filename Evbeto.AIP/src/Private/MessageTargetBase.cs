/*
 * Base for message receivers that keep a SynchronizationContext for Post and Send and react when
 * their message source changes. The context is the one current at construction, falling back to
 * the one current when the type was first initialised; construction throws when both are null. A
 * source such as MessageRootBase assigns Source during AddTarget, which runs OnSourceChanged when
 * the value differs.
 */
using System.Threading;

namespace Evbeto.AIP.Private
{
    public abstract class MessageTargetBase : IMessageTarget
    {
        private IMessageSource _source = null;
        private readonly SynchronizationContext _context;
        private static readonly SynchronizationContext _firstContext;

        public abstract void Message(uint idEvent, uint param1, uint param2, uint idStream);

        static MessageTargetBase()
        {
            _firstContext = SynchronizationContext.Current;
        }

        public MessageTargetBase()
        {
            _context = SynchronizationContext.Current ?? _firstContext;
            if (_context == null)
                throw new System.NullReferenceException("The context of a MessageTarget cannot be null");
        }

        /// <summary>
        /// Shares the parent's context instead of capturing one, so it also works on threads with
        /// no context; a null parent throws NullReferenceException.
        /// </summary>
        public MessageTargetBase(MessageTargetBase contextParent)
        {
            _context = contextParent._context;
        }

        public IMessageSource Source
        {
            get
            {
                return _source;
            }
            set
            {
                if (_source == value) return;
                _source = value;
                OnSourceChanged();
            }
        }

        protected ILogger Logger
        {
            get { return LoggerFactory.Instance.GetLogger(GetType()); }
        }

        /// <summary>
        /// Source must already be set. OnSourceChanged runs afterwards even though this target's
        /// own source stays the same.
        /// </summary>
        public void AddTargetToSource(IMessageTarget newTarget)
        {
            Source.AddTarget(newTarget);
            OnSourceChanged();
        }

        protected void DisconnectFromSource()
        {
            Source.RemoveTarget(this);
        }

        protected virtual void OnSourceChanged()
        {
        }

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
