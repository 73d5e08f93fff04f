using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TelveRel
{
	/// <summary>
	/// Builds views for controllers and joins the two: the view of a view interface is the one
	/// registered for it, else the first concrete type that implements it.
	/// </summary>
	public static class MvcAssembler
	{
		private static readonly Dictionary<Type, Type> _views = new Dictionary<Type, Type>();

		public static void RegisterView<TView, TImpl>() where TImpl : TView
		{
			_views[typeof(TView)] = typeof(TImpl);
		}

		public static Form BuildForm<TView>(object controller)
		{
			return (Form)(object)Build<TView>(controller);
		}

		public static TView Build<TView>(object controller)
		{
			var view = (TView)Activator.CreateInstance(FindViewType(typeof(TView)));
			Assemble(view, controller);
			return view;
		}

		public static void Assemble<TView, TController>(TView view, TController controller)
		{
			// The controller's View setter hands itself to the view (BaseViewController.View).
			var property = controller.GetType().GetProperty("View", BindingFlags.Public | BindingFlags.Instance)
				?? controller.GetType().GetInterfaces()
					.Select(i => i.GetProperty("View"))
					.FirstOrDefault(p => p != null && p.PropertyType.IsInstanceOfType(view));
			property.SetValue(controller, view, null);
		}

		internal static Type FindViewType(Type viewType)
		{
			Type type;
			lock (_views)
			{
				if (_views.TryGetValue(viewType, out type))
					return type;
			}
			if (!viewType.IsInterface && !viewType.IsAbstract)
				return viewType;

			type = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => !a.IsDynamic)
				.SelectMany(GetTypes)
				.FirstOrDefault(t => viewType.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
			if (type == null)
				throw new InvalidOperationException("No view implements " + viewType.FullName);
			lock (_views)
				_views[viewType] = type;
			return type;
		}

		internal static IEnumerable<Type> GetTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}
	}
}
