/*
 * Looks up strings by name, optionally with arguments, and by enum value, and builds a bindable
 * string source for an enum type.
 */
using System;

namespace TelveRel.Localization
{
	public interface IStringResources
	{
		string GetString(string name);
		string GetString(string name, params object[] args);

		string GetStringEnum<T>(T value)
			where T : struct, IConvertible;

		ValueStringSource<T> GetBindableFromEnum<T>()
			where T : struct, IConvertible;
	}
}
