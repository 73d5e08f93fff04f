using System.Data;

namespace ZenteTo.Providers
{
	public interface IDbConnectionFactory
	{
		/// <summary>
		/// A new, unopened connection to the database, which the caller owns and disposes.
		/// </summary>
		IDbConnection GetConnection();
	}
}
