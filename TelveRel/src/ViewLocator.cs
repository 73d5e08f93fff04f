using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TelveRel.Extensions;

namespace TelveRel
{
	/// <summary>
	/// Finds the view of a controller. XController is shown by XPage, XView, XDialog or XPanel of
	/// the given assembly; when none of them fits, by the type that implements the view interface
	/// the controller names through IController&lt;TView&gt;. A ViewResolverTip on the controller
	/// asks for its base class's name (Parent), for a dialog first (Modal) or for the interface
	/// straight away (ImplementsView).
	/// </summary>
	public class ViewLocator : IViewLocator
	{
		private static readonly string[] ControllerPostfixes = { "Controller" };
		private static readonly string[] ViewPostfixes = { "Page", "View", "Dialog", "Panel" };

		private readonly Assembly _assembly;

		public ViewLocator(Assembly assembly)
		{
			_assembly = assembly;
		}

		public Type ResolveViewType(Type controllerType)
		{
			var viewInterface = controllerType.GetInterfaces()
				.Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IController<>))
				.Select(i => i.GetGenericArguments()[0])
				.FirstOrDefault();
			var tip = controllerType.GetCustomAttributes(typeof(ViewResolverTipAttribute), true)
				.Cast<ViewResolverTipAttribute>()
				.Select(a => a.Tip)
				.FirstOrDefault();

			Type viewType = null;
			if (tip != ViewResolverTip.ImplementsView)
			{
				var named = tip == ViewResolverTip.Parent ? controllerType.BaseType : controllerType;
				var postfixes = tip == ViewResolverTip.Modal ? new[] { "Dialog" }.Concat(ViewPostfixes) : ViewPostfixes;
				viewType = FindByName(named.Name, postfixes, viewInterface ?? typeof(IView));
			}

			if (viewType != null)
				return viewType;
			if (viewInterface == null)
				throw new InvalidOperationException("No view found for " + controllerType.FullName);
			return MvcAssembler.FindViewType(viewInterface);
		}

		public IView ResolveViewAndCreate(Type controllerType)
		{
			return (IView)Activator.CreateInstance(ResolveViewType(controllerType));
		}

		private Type FindByName(string controllerName, IEnumerable<string> postfixes, Type viewInterface)
		{
			if (!ControllerPostfixes.HasPostfixFor(controllerName))
				return null;

			var name = ControllerPostfixes.TrimPostfix(controllerName);
			var candidates = MvcAssembler.GetTypes(_assembly)
				.Where(t => t.IsClass && !t.IsAbstract && viewInterface.IsAssignableFrom(t))
				.ToList();
			return postfixes
				.Select(postfix => candidates.FirstOrDefault(t => t.Name == name + postfix))
				.FirstOrDefault(t => t != null);
		}
	}
}
