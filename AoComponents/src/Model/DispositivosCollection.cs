using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.Helpers;
using AoComponents.Model;

namespace AoComponents.Model
{
	internal class DispositivosCollection : List<Dispositivo>
	{
		public DispositivosCollection(IEnumerable<Dispositivo> other) : base(other)
		{}

		public DispositivosCollection () : base()
		{ }

		public bool Equals(IEnumerable<Dispositivo> other)
		{
			// Equality is by MAC order; the same devices in another order compare unequal, and a
			// null other throws.
			return this.Select(d => d.MAC).SequenceEqual(other.Select(d => d.MAC));
		}

		/// <summary>
		/// Añade los elementos de esta lista a otra lista.
		/// El objetivo de este metodo es actualizar otras listas manteniendo los punteros actuales
		/// </summary>
		/// <param name="otherList"></param>
		public void CopyElements(IList<Dispositivo> otherList)
		{
			// Items are appended, not replacing what otherList already holds, so the caller clears
			// it first if it wants an exact copy.
			foreach (var item in this)
			{
				otherList.Add(item);
			}
		}
	}
}
