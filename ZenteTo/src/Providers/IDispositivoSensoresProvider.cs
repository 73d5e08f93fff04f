using System.Collections.Generic;
using System.Threading.Tasks;
using ZenteTo.Models;

namespace ZenteTo.Providers
{
	public interface IDispositivoSensoresProvider
	{
		Task<IEnumerable<DispositivoSensorRow>> Get();

		Task<IEnumerable<DispositivoSensorRow>> GetForDevice(string mac);

		/// <summary>
		/// Records the names of a device's sensors; names already recorded stay, none is removed.
		/// </summary>
		Task AddNewSensors(string mac, string[] names);
	}
}
