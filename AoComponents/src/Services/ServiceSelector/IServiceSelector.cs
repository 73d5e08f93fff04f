using TelveRel.Ioc;

namespace AoComponents.Services.ServiceSelector
{
    /// <summary>
    /// The local service, or one per device. It is a container resolver, and its Initialize loads
    /// the local service.
    /// </summary>
    public interface IServiceSelector<T> : IRemoteServiceProvider<T>, IIocResolver, IHasInitialization
    {
        T ForLocal();
    }
}
