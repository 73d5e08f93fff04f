using System;

namespace TelveRel
{
	/// <summary>
	/// Tells the ViewLocator how to find the view of the controller class it marks.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ViewResolverTipAttribute : Attribute
	{
		public ViewResolverTipAttribute(ViewResolverTip tip)
		{
			Tip = tip;
		}

		public ViewResolverTip Tip { get; }
	}
}
