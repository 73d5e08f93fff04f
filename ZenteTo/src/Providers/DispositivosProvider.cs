/*
 * Reads every row of the dispositivos table into DispositivoRow objects through Dapper. It opens
 * one connection from the factory for each call.
 */
using ZenteTo.Models;
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace ZenteTo.Providers
{
	public class DispositivosProvider : IDispositivosProvider
	{
		#region Queries

		private const string SELECT_DISPOSITIVOS = @"
SELECT *
FROM [dispositivos]
";

		#endregion Queries

		#region Constructors

		public DispositivosProvider(
			IDbConnectionFactory factory
		)
		{
			this._factory = factory;
		}

		#endregion Constructors

		#region Methods

		public Task<IEnumerable<DispositivoRow>> Get()
		{
			// acceso a la base de datos es bloqueante, hacerlo en un hilo
			return Task.Factory.StartNew(() =>
			{
				using (IDbConnection connection = this._factory.GetConnection())
				{
					// Dapper's default buffered query loads all rows before the using block
					// disposes the connection, so the returned sequence can still be read.
					return connection.Query<DispositivoRow>(SELECT_DISPOSITIVOS);
				}
			});
		}

		#endregion Methods

		#region Attributes
		private readonly IDbConnectionFactory _factory;
		#endregion Attributes
	}
}
