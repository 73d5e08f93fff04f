using ZenteTo.Models;
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteTo.Providers
{
	/// <summary>
	/// The sensors each device has reported, kept by MAC in [dispositivos_sensores]. The device's
	/// id and name come from [dispositivos] where it is known there.
	/// </summary>
	public class DispositivoSensoresProvider : IDispositivoSensoresProvider
	{
		#region Queries

		private const string SELECT_SENSORES = @"
SELECT s.[mac] AS MAC, d.[id] AS Id, d.[nombre] AS Nombre, s.[nombre_sensor] AS NombreSensor
FROM [dispositivos_sensores] s LEFT JOIN [dispositivos] d ON d.[mac] = s.[mac]
";

		private const string WHERE_MAC = "WHERE s.[mac] = @mac";

		private const string INSERT_SENSOR = @"
INSERT OR IGNORE INTO [dispositivos_sensores] ([mac], [nombre_sensor]) VALUES (@mac, @nombre)
";

		#endregion Queries

		#region Constructors

		public DispositivoSensoresProvider(
			IDbConnectionFactory factory
		)
		{
			this._factory = factory;
		}

		#endregion Constructors

		#region Methods

		public Task<IEnumerable<DispositivoSensorRow>> Get()
		{
			return Consultar(SELECT_SENSORES, null);
		}

		public Task<IEnumerable<DispositivoSensorRow>> GetForDevice(string mac)
		{
			return Consultar(SELECT_SENSORES + WHERE_MAC, new { mac });
		}

		public Task AddNewSensors(string mac, string[] names)
		{
			return Task.Factory.StartNew(() =>
			{
				using (IDbConnection connection = this._factory.GetConnection())
				{
					// One insert per name; a name the device already has is skipped.
					connection.Execute(INSERT_SENSOR, names.Select(nombre => new { mac, nombre }));
				}
			});
		}

		private Task<IEnumerable<DispositivoSensorRow>> Consultar(string sql, object parametros)
		{
			// acceso a la base de datos es bloqueante, hacerlo en un hilo
			return Task.Factory.StartNew(() =>
			{
				using (IDbConnection connection = this._factory.GetConnection())
				{
					// The columns up to NombreSensor fill the device, the rest the sensor row.
					return connection.Query<DispositivoRow, DispositivoSensorRow, DispositivoSensorRow>(sql,
						(dispositivo, sensor) => { sensor.Dispositivo = dispositivo; return sensor; },
						parametros, splitOn: "NombreSensor");
				}
			});
		}

		#endregion Methods

		#region Attributes
		private readonly IDbConnectionFactory _factory;
		#endregion Attributes
	}
}
