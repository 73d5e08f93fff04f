/*
 * Three quality levels, low to high.
 */
namespace AoComponents.Model
{
    public enum Calidad
    {
        Baja,
        Media,
        Alta
    }
}
