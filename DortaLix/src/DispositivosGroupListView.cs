using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AoComponents.UI.Legacy;
using DorteVik;
using ZenteTo;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using System.Linq;

namespace DortaLix
{
	/// <summary>
	/// Summary description for DispositivosGroupListView.
	/// </summary>
	public partial class DispositivosGroupListView : GroupListView, ICulturizable
	{
		/// <summary>
		/// The flag is true when called from Dispose(), false from the finalizer; both paths unhook
		/// the control's events before the base dispose runs.
		/// </summary>
		protected override void Dispose(bool excepcionDesdeFinalizador)
		{
			if (excepcionDesdeFinalizador)
			{
				try
				{
					DisposeManaged();
				}
				finally
				{
					base.Dispose(excepcionDesdeFinalizador);
				}
			}
			else
			{
				try
				{
					DisposeUnmanaged();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		private void DisposeManaged()
		{
			if (components != null)
			{
				components.Dispose();
			}

			// Copied to a local so the null check and the detach see the same reference.
			IDeviceControl c = _control;
			if (c != null)
			{
				DettachEventosControl(c);
			}

			if (_datos != null)
			{
				DettachEventosDatos();
			}
		}

		private void DisposeUnmanaged()
		{
			IDeviceControl c = _control;
			if (c != null)
			{
				DettachEventosControl(c);
			}

			if (_datos != null)
			{
				DettachEventosDatos();
			}
		}

		#region CONSTRUCTORES

		/// <summary>
		/// Order matters: the control must be set before the data load, because loading fills the
		/// list and the AddingItem filter may query the control.
		/// </summary>
		public DispositivosGroupListView(IDeviceControl deviceObserver, ZenteToSet dataset)
		{
			bool funcionoConstructor = false;
			try
			{
				// Required to use the Windows Form Designer.
				InitializeComponent();

				LoadControlIP(deviceObserver);
				LoadDatosDispositivos(dataset);
				this.AddingItem += new GroupListViewItemCancelEventHandler(this_AddingItem);
				// Empty array means no MAC is filtered; SetFiltroMACs replaces it.
				_filtroMacs = new string[0];
				this._delegadoFiltroTipo = null;
				funcionoConstructor = true;
			}
			finally
			{
				// On any exception the partly built control is disposed so it does not stay
				// subscribed to device events.
				if (!funcionoConstructor)
				{
					base.Dispose(true);
				}
			}
		}
		/// <summary>
		/// Habilita o deshabilita el filtro de dispositivos mensajeables
		/// </summary>
		public bool SoloDispositivosMensajeables
		{
			get { return _filtrarDispositivosReproductores; }
			set { 
				// The three capability filters are exclusive: turning one on clears the other two,
				// and the list is reloaded from the dataset.
				if(_filtrarDispositivosReproductores != value)
				{
					_filtrarDispositivosReproductores = value;
					if(value) 
					{
						_filtrarDispositivosVoIP = false;
						_filtrarEmisores = false;
					}
					if (_datos != null) CargarDispositivos();
				}
			}
		}

		public string MACSeleccionada
		{
			get{return (string)base.SelectedValue;}	
		}

		public string[] MACsSeleccionadas
		{
			get
			{
				List<string> lstMACs = new List<string>();
				foreach(object objMAC in base.SelectedValues)
				{
					lstMACs.Add((string)objMAC);
				}
				return lstMACs.ToArray();
			}
		}
		/// <summary>
		/// Habilita o deshabilita el filtro de dispositivos conectados
		/// </summary>
		public bool SoloConectados
		{
			get { return _filtrarSoloConectados; }
			set 
			{ 
				// Filtering by connection needs the device control to ask whether a MAC is
				// connected.
				if(value && _control == null) 
					throw new ArgumentException("No se puede habilitar el filtro de conectados sin un objeto de conexión");
				if (value != _filtrarSoloConectados)
				{
					_filtrarSoloConectados = value;
					// Only refreshes, since connection state is checked per item in
					// this_AddingItem.
					base.RefrescarLista();
				}
			}
		}
		/// <summary>
		/// Habilita o deshabilita el filtro de dispositivos VOIP
		/// </summary>
		public bool SoloDispositivosVoIP
		{
			get { return _filtrarDispositivosVoIP; }
			set
			{
				if (value != _filtrarDispositivosVoIP)
				{
					_filtrarDispositivosVoIP = value;
					if(value) 
					{
						_filtrarEmisores = false;
						_filtrarDispositivosReproductores = false;
					}
					if (_datos != null) CargarDispositivos();
				}
			}
		}
		/// <summary>
		/// Habilita o deshabilita el filtro de emisores
		/// </summary>
		public bool SoloEmisores
		{
			get { return _filtrarEmisores; }
			set 
			{ 
				if(value != _filtrarEmisores) 
				{
					_filtrarEmisores = value;
					if(value) 
					{
						_filtrarDispositivosVoIP = false;
						_filtrarDispositivosReproductores = false;
					}
					if (_datos != null) CargarDispositivos();
				}
			}
		}

		#endregion

		#region EVENTOS PUBLICOS (para filtros)

		private void OnFiltroMacsCambio()
		{
			base.RefrescarLista();
		}

		#endregion
		#region RECURSOS PRIVADOS

		/// <summary>
		/// Relellena el listview con los datos del dataset indicados.
		/// </summary>
		private void FillDatosDispositivos()
		{
			// Fresh GUID keys keep these group types distinct from any others registered on the
			// base list.
			_keyAreas = Guid.NewGuid().ToString();
			_keyGrupos = Guid.NewGuid().ToString();

			base.AddGroupType(_keyAreas, "_POR_AREAS_");
			base.AddGroupType(_keyGrupos, "_POR_GRUPOS_");

			_dicAreas = new Dictionary<long, GroupListViewGroup>();
			// Area and group IDs must be unique, or Dictionary.Add throws.
			foreach (ZenteToSet.AreasRow area in _datos.Areas)
				_dicAreas.Add(area.ID, new GroupListViewGroup((string)area.Nombre, _keyAreas));

			_dicGrupos = new Dictionary<long, GroupListViewGroup>();
			foreach (ZenteToSet.GruposRow grupo in _datos.Grupos)
				_dicGrupos.Add(grupo.ID, new GroupListViewGroup((string)grupo.Nombre, _keyGrupos));
			
			CargarDispositivos();
		}

		/// <summary>
		/// Carga en el listview los dispositivos del dataset.
		/// </summary>
		private void CargarDispositivos()
		{
			this.BeginUpdate();
			this.BorrarItems();
			// Only one capability filter applies, checked in the order scheduled messages, VoIP,
			// emitters; with none set every device is added.
			foreach (ZenteToSet.DispositivosRow d in _datos.Dispositivos)
			{
				bool add = true;
				DeviceType deviceType = (DeviceType)d.Tipo;
				if (_filtrarDispositivosReproductores)
					add = Skills.CanPlayScheduledMessages(deviceType);
				else if (_filtrarDispositivosVoIP)
					add = Skills.CanPlayVoip(deviceType);
				else if (_filtrarEmisores)
					add = deviceType == DeviceType.AmplifiedPlayer;
				if (!add)
					continue;
				AddDispositivo(d);
			}
			this.EndUpdate();
		}

		/// <summary>
		/// Attachs entry DataSet events
		/// </summary>
		private void AttachEventosDatos()
		{
		}

		/// <summary>
		/// Detachs entry DataSet events
		/// </summary>
		private void DettachEventosDatos()
		{

		}


		/// <summary>
		/// Añade un dispositivo a la lista.
		/// </summary>
		/// <param name="mac">
		/// MAC del dispositivo
		/// </param>
		public bool AddDispositivo(string mac)
		{
			ZenteToSet.DispositivosRow dispositivo = _datos.Dispositivos.FindByMAC(mac);
			return AddDispositivo(dispositivo);
		}

		/// <summary>
		/// Returns false for a missing row; a relation to an area or group not in the dictionaries
		/// throws KeyNotFoundException.
		/// </summary>
		private bool AddDispositivo(ZenteToSet.DispositivosRow rDispositivo)
		{
			if (rDispositivo == null)
				return false;

			GroupListViewItem item =
				new GroupListViewItem((string)rDispositivo.Nombre, (object)rDispositivo.MAC);
			// Añadimos sus grupos
			ZenteToSet.DispositivosGruposRow[] grupos = rDispositivo.GetDispositivosGruposRows();
			foreach (ZenteToSet.DispositivosGruposRow rRelacion in grupos)
				item.AddGrupo(_dicGrupos[rRelacion.IDGrupo]);
			// Añadimos sus areas
			ZenteToSet.DispositivosAreasRow[] areas = rDispositivo.GetDispositivosAreasRows();
			foreach (ZenteToSet.DispositivosAreasRow rRelacion in areas)
				item.AddGrupo(_dicAreas[rRelacion.IDArea]);
			// AddItem raises AddingItem, where the MAC, connection and type filters may cancel it.
			base.AddItem(item);
			return true;
		}
		/// <summary>
		/// Evento que nos indica la adición de un nuevo dispositivo al listview
		/// Aqui se controlan los filtros
		/// </summary>
		private void this_AddingItem(object sender, GroupListViewItemCancelEventArgs e)
		{
			try
			{
				string dispMAC = (string)e.Item.Valor;
				bool encontrado = false;

				// A device whose MAC is in the filter list is hidden, so the list acts as an
				// exclusion list despite the summary.
				foreach (string filtro in _filtroMacs)
				{
					if (dispMAC == filtro)
					{
						encontrado = true;
						break;
					}
				}

				if (encontrado)
				{
					e.Cancel = encontrado;
				}
				else
				{
					// A device is kept only when the control currently knows its MAC.
					if (_filtrarSoloConectados && null == _control.DeviceByMac(dispMAC))
						e.Cancel = true;
					if (!e.Cancel && _delegadoFiltroTipo != null)
					{
						// A row no longer in the dataset is dropped when a type filter is active.
						ZenteToSet.DispositivosRow dd = _datos.Dispositivos.FindByMAC(dispMAC);
						if (dd == null)
							e.Cancel = true;
						else
							e.Cancel = !_delegadoFiltroTipo((DeviceType)dd.Tipo);
					}
				}
			}
			catch (InvalidCastException)
			{
				// An item whose value is not a string is always shown.
				e.Cancel = false;
			}
		}

		#endregion

		#region EVENTOS PRIVADOS PARA ATENDER EL CONTROL IP

		private void AttachEventosControl(IDeviceControl control)
		{
			control.DeviceConnected += _control_DispositivoConectado;
			control.DeviceDisconnected += _control_DispositivoDesconectado;
		}

		private void DettachEventosControl(IDeviceControl control)
		{
			control.DeviceConnected -= _control_DispositivoConectado;
			control.DeviceDisconnected -= _control_DispositivoDesconectado;
		}

		private void _control_DispositivoConectado(object sender, DeviceEventArgs e)
		{
			base.RefrescarLista();
		}
		private void _control_DispositivoDesconectado(object sender, DeviceEventArgs e)
		{
			base.RefrescarLista();
		}

		#endregion

		#region ACCESOS PRIVADOS

		private void LoadDatosDispositivos(ZenteToSet datos)
		{
			_datos = datos;

			// La primera vez se hace de esta forma
			FillDatosDispositivos();

			CargarIdiomaActual();

			// para detectar datos cambiados en el dataSet
			AttachEventosDatos();
		}

		private void LoadControlIP(IDeviceControl control)
		{
			// The incoming control is detached, not the stored one; with a null _control, as in
			// the constructor, nothing is detached.
			if (_control != null)
				DettachEventosControl(control);

			// guardamos la dirección de control de repetidores
			_control = control;

			// y ponemos a la espera de ser actualizado
			AttachEventosControl(control);
		}

		#endregion

		#region METODOS PUBLICOS

		/// <summary>
		/// Elimina un dispositivo mediante su mac
		/// </summary>
		public bool RemoveDispositivo(string mac)
		{
			// Recorremos la vista buscando el mac a borrar
			foreach (GroupListViewItem origen in base.Items)
				if ((origen.Valor as string) == mac)
					return base.RemoveByValue(origen.Valor);

			// Si no lo encontramos nos mandamos a casa.
			return false;
		}

		/// <summary>
		/// Añade una condición para que que sólo aparezcan los dispositivos con las macs indicadas
		/// </summary>
		public void SetFiltroMACs(string filtro)
		{
			// Seteamos
			_filtroMacs = filtro.Split(new char[] { '|' });

			OnFiltroMacsCambio();
		}

		/// <summary>
		/// Shows only the devices whose type the filter accepts; null shows every type.
		/// </summary>
		public void SetFiltroTipo(Func<DeviceType, bool> filtro)
		{
			_delegadoFiltroTipo = filtro;
			base.RefrescarLista();
		}

		#endregion

		#region CAMBIO DE IDIOMA EN LINEA

		public virtual void CargarIdiomaActual()
		{
			AppResourceManager appRM = new AppResourceManager();

			// usamos esta técnica para acortar el número de referencias en cada cadena intercambiada
			appRM.BeginPrefix("UserControls.TipoAgrupacion");
			// Captions use the keys created in FillDatosDispositivos, so this must run after it.
			base.ChangeGroupTypeCaption(_keyAreas, appRM.GetString("PorAreas"));
			base.ChangeGroupTypeCaption(_keyGrupos, appRM.GetString("PorGrupos"));

			this.GrupoGenerico = appRM.GetString("Todos");
			
			appRM.EndPrefix();
		}

		#endregion

		#region INTERFAZ DELEGADO AOCOMPONENT

		public void ClearFiltroTipo()
		{
			this.SetFiltroTipo(null);
		}

		#endregion
		#region VARIABLES

		private ZenteToSet _datos;
		private IDeviceControl _control;

		// para mostrar los grupos y areas en pantalla
		private Dictionary<long, GroupListViewGroup> _dicAreas;
		private Dictionary<long, GroupListViewGroup> _dicGrupos;
		private string _keyAreas, _keyGrupos;

		// para filtrar en pantalla por id de equipo
		private string[] _filtroMacs;
		// filtro que se le indica como delegado
		private Func<DeviceType, bool> _delegadoFiltroTipo;

		// Filtros para el listview de dispositivos
		private bool _filtrarDispositivosReproductores;
		private bool _filtrarDispositivosVoIP;
		private bool _filtrarSoloConectados;
		private bool _filtrarEmisores;

		#endregion
	}
}
