/*
 * Declares one asynchronous read that returns device rows as DispositivoRow.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenteTo.Models;

namespace ZenteTo.Providers
{
	public interface IDispositivosProvider
	{
		Task<IEnumerable<DispositivoRow>> Get();
	}
}
