namespace AoComponents.Services
{
    /// <summary>
    /// A service that loads its state once, when ServiceLocator.InitializeServices runs.
    /// </summary>
    public interface IHasInitialization
    {
        void Initialize();
    }
}
