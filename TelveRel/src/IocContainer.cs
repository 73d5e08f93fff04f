using TelveRel.Ioc;

namespace TelveRel
{
	/// <summary>
	/// The program's one service container.
	/// </summary>
	public static class IocContainer
	{
		public static IIocContainer Current { get; } = new IocContainerBuiltIn();
	}
}
