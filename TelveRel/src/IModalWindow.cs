/*
 * Modal windows with Show and a nullable dialog result; the generic form also carries typed data.
 */
using System;

namespace TelveRel
{
	public interface IModalWindow : IDisposable
	{
		bool? DialogResult { get; }

		void Show();
	}

	public interface IModalWindow<T> : IDisposable
	{
		bool? DialogResult { get; }
		T Data { get; set; }

		void Show();
	}
}
