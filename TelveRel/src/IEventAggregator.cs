using System;

namespace TelveRel
{
	/// <summary>
	/// Routes published messages to subscribers, chosen by message type.
	/// </summary>
	public interface IEventAggregator
	{
		bool HandlerExistsFor(Type messageType);
		void Subscribe(object subscriber);
		void Unsubscribe(object subscriber);
		void Publish(object message);
	}

	/// <summary>
	/// Marks a subscriber of the event aggregator.
	/// </summary>
	public interface IHandle
	{
	}

	/// <summary>
	/// Subscribers implement this once per message type they want delivered.
	/// </summary>
	public interface IHandle<TMessage> : IHandle
	{
		void Handle(TMessage message);
	}
}
