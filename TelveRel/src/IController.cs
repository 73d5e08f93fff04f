/*
 * Contract for a controller holding its typed view and lifetime finalizer.
 */
namespace TelveRel
{
	public interface IController<T> 
		where T : IView
	{
		T View { get; set; }

		ILifetimeFinalizer LifetimeFinalizer { get; set; }
	}
}
