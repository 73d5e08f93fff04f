/*
 * Maps a controller type to its view type or a new view instance; the enum lists resolution tips.
 */
using System;

namespace TelveRel
{
	public interface IViewLocator
	{
		Type ResolveViewType(Type controllerType);

		IView ResolveViewAndCreate(Type controllerType);
	}

	public enum ViewResolverTip
	{
		Self = 0,
		Parent = 1,
		Modal = 2,
		ImplementsView = 3,
	}
}
