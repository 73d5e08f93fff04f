/*
 * Registers instances or factories under a type and optional tag, resolves one or all matches, and
 * accepts custom resolvers per type.
 */
using System;
using System.Collections.Generic;
using TelveRel.Ioc;

namespace TelveRel
{
	public interface IIocContainer
	{
		void Register<T>(object instance, string tag = "");
		void Register<T>(Func<object> valueFactory, string tag = "");

		T Resolve<T>(string tag = "");
		IEnumerable<T> ResolveMany<T>(string tag = "");

		void RegisterResolver<T>(IIocResolver resolver);
	}
}
