/*
 * Subscribers are held through weak references, so subscribing doesn't keep them alive. Publish
 * drops collected entries and copies the live targets under the lock, then invokes each
 * subscriber's matching Handle methods by reflection outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelveRel
{
	/// <summary>
	/// Keeps weak references to its subscribers and hands each published message to every
	/// IHandle&lt;T&gt; whose T the message is.
	/// </summary>
	public class EventAggregator : IEventAggregator
	{
		private readonly List<WeakReference> _subscribers = new List<WeakReference>();

		public bool HandlerExistsFor(Type messageType)
		{
			return Alive().Any(s => HandlersOf(s, messageType).Any());
		}

		public void Subscribe(object subscriber)
		{
			lock (_subscribers)
			{
				// Contains compares with Equals, so a subscriber equal to a live one is not added
				// twice.
				if (Alive().Contains(subscriber))
					return;
				_subscribers.Add(new WeakReference(subscriber));
			}
		}

		public void Unsubscribe(object subscriber)
		{
			lock (_subscribers)
				_subscribers.RemoveAll(w => !w.IsAlive || ReferenceEquals(w.Target, subscriber));
		}

		public void Publish(object message)
		{
			List<object> subscribers;
			lock (_subscribers)
			{
				_subscribers.RemoveAll(w => !w.IsAlive);
				subscribers = Alive().ToList();
			}

			foreach (var subscriber in subscribers)
				foreach (var handler in HandlersOf(subscriber, message.GetType()))
					handler.Invoke(subscriber, new[] { message });
		}

		private IEnumerable<object> Alive()
		{
			// Targets of collected references are null and are skipped.
			return _subscribers.Select(w => w.Target).Where(t => t != null);
		}

		private static IEnumerable<System.Reflection.MethodInfo> HandlersOf(object subscriber, Type messageType)
		{
			return subscriber.GetType().GetInterfaces()
				.Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>)
				            && i.GetGenericArguments()[0].IsAssignableFrom(messageType))
				.Select(i => i.GetMethod("Handle"));
		}
	}
}
