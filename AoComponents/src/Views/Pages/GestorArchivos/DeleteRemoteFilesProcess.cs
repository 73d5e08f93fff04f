using AoComponents.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AoComponents.Views.Pages.GestorArchivos
{
	class DeleteRemoteFilesProcess
	{
		private DeleteRemoteFilesProcess()  { }

		public ArchivoVisualModel[] Archivos;
		public Func<string, Task<ResultWithTimeout<bool>>> DeleteFunc;

		public static DeleteRemoteFilesProcess Create(ArchivoVisualModel[] files, Func<string, Task<ResultWithTimeout<bool>>> deleteFunc)
		{
			return new DeleteRemoteFilesProcess
				{
					Archivos = files,
					DeleteFunc = deleteFunc
				};
		}

		/// <summary>
		/// Ejecución
		/// </summary>
		/// <returns>número de ficheros en los que ha fallado el borrado</returns>
		public Task<int> RunAndGetFailures()
		{
			List<ResultWithTimeout<bool>> results = new List<ResultWithTimeout<bool>>();
			List<Task> taskList = new List<Task>();
			// All deletes are started in this loop without awaiting, so they run concurrently; an
			// empty array gives a result of 0.
			foreach (string archivo in Archivos.Select(item => item.Name))
			{
				var t = DeleteFunc(archivo);

				var continuation = t.ContinueWith(x =>
				{
					if (x.Status == TaskStatus.RanToCompletion)
					{
						// Continuations may run on different threads at once, and List is not
						// thread-safe.
						lock (results)
						{
							results.Add(x.Result);
						}
					}
				});

				taskList.Add(continuation);
			}

			return Task
				.WhenAll(taskList.ToArray())				// Se ejecutan todas las tareas
				.ContinueWith(t =>							// Se procesan los resultados obtenidos.
				{
					lock (results)
					{
						// A file counts as failed when its delete timed out, returned false, faulted or was cancelled.
						return results.Count(res => res.TimeoutReached || !res.Result) + (taskList.Count - results.Count);
					}
				});
		}
	}
}
