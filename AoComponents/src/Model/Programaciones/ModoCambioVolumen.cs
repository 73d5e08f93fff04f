/*
 * How a scheduled volume change applies its value. It is stored as an integer, so member order
 * matters.
 */
namespace AoComponents.Model.Programaciones
{
    public enum ModoCambioVolumen
    {
        Fijo,
        Incremento,
        Amplificacion
    }
}
