/*
 * A pluggable resolver that resolves objects by tag, says which tags may be cached, and lists the
 * tags for a type.
 */
using System.Collections.Generic;

namespace TelveRel.Ioc
{
	public interface IIocResolver
	{
		bool CanBeCached(string tag);
		object TryResolve(string tag);

		IEnumerable<string> QueryTagsOfType<T>();
	}
}
