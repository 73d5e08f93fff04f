/*
 * Executes one action of type T passed to Run.
 */
namespace AoComponents.Services.Programaciones
{
    public interface IAccionRunner<T>
    {
        void Run(T accion);
    }
}
