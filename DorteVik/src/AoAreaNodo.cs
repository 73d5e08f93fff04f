/*
 * Represents a network node, identified by MAC, name and a numeric type, placed in an AoArea at
 * non-negative relative coordinates. Name, info strings, connection state and area raise
 * PropertyChanged only when the value changes, so bound views get no redundant events. Nodes sort
 * by MAC, then by area ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DorteVik
{
	public class AoAreaNodo : IComparable, IComparable<AoAreaNodo>, INotifyPropertyChanged
	{

		private int _tipoNodo;
		public int TipoNodo
		{
			get { return _tipoNodo; }
		}

		public bool _conectado;
		public bool Conectado
		{
			get { return _conectado; }
			set { if (_conectado != value) { _conectado = value; OnPropertyChanged("Conectado"); } }
		}

		public AoArea _area;
		public AoArea Area
		{
			get { return _area; }
			// Compares by reference, so a distinct area instance with equal contents still counts
			// as a change.
			set { if ((object)_area != (object)value) { _area = value; OnPropertyChanged("Area"); } }
		}

		private float _x;
		public float XRelativo
		{
			get { return _x; }
			set
			{
				_x = value;
				// Negative input clamps to zero, so -3.5 stores 0; unlike the notifying
				// properties, this setter raises no PropertyChanged.
				_x = Math.Max(0, value);
			}
		}

		private float _y;
		public float YRelativo
		{
			get { return _y; }
			set
			{
				_y = value;
				// Same clamp to zero as XRelativo, also without a change notification.
				_y = Math.Max(0, value);
			}
		}

		private string _mac;
		public string MAC
		{
			get { return _mac; }
		}

		private string _nombre;
		public string Nombre { get { return _nombre; } set { if (_nombre != value) { _nombre = value; OnPropertyChanged("Nombre"); } } }


		private string _infoVolumen;
		public string InfoVolumen { get { return _infoVolumen; } set { if (_infoVolumen != value) { _infoVolumen = value; OnPropertyChanged("InfoVolumen"); } } }


		private string _infoCanal;
		public string InfoCanal { get { return _infoCanal; } set { if (_infoCanal != value) { _infoCanal = value; OnPropertyChanged("InfoCanal"); } } }

		public event PropertyChangedEventHandler PropertyChanged;

		public AoAreaNodo(string mac, string nombre, int tipo)
		{
			this._tipoNodo = tipo;
			this._mac = mac;
			this._conectado = false;
			this._nombre = nombre;
		}

		public void Delete()
		{
			// Needs Area to be set; the Area property itself is not cleared after removal.
			this.Area.Nodos.Remove(this);
		}

		/// <summary>
		/// Orders by MAC first; equal MACs fall back to area ID. A null area sorts before a set
		/// one; two null areas compare equal.
		/// </summary>
		public int CompareTo(AoAreaNodo other)
		{
			int res = String.Compare(this.MAC, other.MAC);
			try
			{
				if (res == 0)
				{
					// Worked case: a null area here and a set one on other gives 0 - 1 = -1.
					if (this.Area == null || other.Area == null)
						res = (this.Area == null ? 0 : 1) - (other.Area == null ? 0 : 1);
					else
						res = this.Area.ID.CompareTo(other.Area.ID);
				}
			}
			catch (NullReferenceException)
			{
				res = -1;
			}
			return res;


		}

		public int CompareTo(object obj)
		{
			// Any object that is not an AoAreaNodo reaches the typed overload as null.
			return this.CompareTo(obj as AoAreaNodo);
		}
		protected void OnPropertyChanged(string name = "")
		{
			// With no subscribers, the change passes without an event.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

	}
}
