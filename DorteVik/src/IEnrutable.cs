/*
 * Anything that can report its complete path as a string.
 */
namespace DorteVik
{
    public interface IEnrutable
    {
        string GetPathCompleto();
    }
}
