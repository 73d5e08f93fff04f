/*
 * Maps sensor names to aliases; RemoveAlias returns a bool result.
 */
namespace AoComponents.Services
{
    public interface ISensorNameProvider
    {
        string GetAlias(string sensorName);
        void SetAlias(string sensorName, string alias);
        bool RemoveAlias(string sensorName);
    }
}
