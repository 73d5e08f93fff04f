/*
 * Exception signalling that a user turned down a login; its constructors can put the target
 * device's name into the message and keep an inner cause.
 */
using System;
using System.Runtime.Serialization;

using Evbeto.AIP;

namespace AoComponents.Services.Gate {
	using IDevice = Evbeto.AIP.IDevice;

	[Serializable]
	public class NoLoginException : Exception {
		public NoLoginException()
			: base("Used rejected login process") {
		}
		public NoLoginException(IDevice device)
			: this(device, null) {
		}
		/// <summary>
		/// The device must not be null, because its Name is read while the message is built.
		/// </summary>
		public NoLoginException(IDevice device, Exception inner)
			: base(string.Format("User rejected login process to get auth for '{0}'", device.Name), inner) {
		}
		protected NoLoginException(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}
	}
}
