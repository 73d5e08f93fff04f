/*
 * Gives a new SQLite connection on every call, using one connection string fixed at construction.
 * Callers own each connection it returns.
 */
using System.Data;

namespace ZenteTo.Providers
{
	class DbConnectionFactory : IDbConnectionFactory
	{
		#region Constructors

		public DbConnectionFactory(
			string connectionString
		)
		{
			this._connectionString = connectionString;
		}

		#endregion Constructors

		#region Methods

		public IDbConnection GetConnection()
		{
			return new System.Data.SQLite.SQLiteConnection(this._connectionString);
		}

		#endregion Methods

		#region Attributes

		private readonly string _connectionString;

		#endregion Attributes
	}
}
