/*
 * Keeps an IProgramadosManager's list of scheduled messages in step with the Mensajes,
 * DispositivosMensaje and RelesMensajes tables of the shared ZenteToSet. On construction it
 * subscribes to the row-changed and row-deleting events of those tables, then clears the manager
 * and rebuilds it from the current rows, ordered by Inicio. Each message row becomes an
 * AoMensajeProgramado, and device and relay rows fill a per-MAC DeviceActions entry of that
 * message. A message must therefore be registered before its devices and relays. Later row
 * additions, edits and deletions go through the same methods, and changes to the manager's
 * Habilitado flag are saved back to the application settings.
 */
#region Namespaces
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using AoComponents;
using AoComponents.Data.Settings;
using ZenteTo;
using Evbeto.AIP;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;
using log4net;

#endregion

namespace DortaLix
{
	public class GestorMensajes : Component
	{
		#region Definitions
		/// <summary>
		/// The logger is named after the declaring type, found through reflection on the current
		/// method.
		/// </summary>
		private static readonly ILog _logger =
			LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );
		private IProgramadosManager _manager;
		private ZenteToSet _datos;
		#endregion

		#region Constructors
		/// <summary>
		/// The dataset comes from the ZenteToProvider instance and is shared with the rest of the
		/// program. If any setup step throws, the component is disposed and the exception is
		/// rethrown unchanged.
		/// </summary>
		public GestorMensajes( IProgramadosManager manager )
		{
			try
			{
				_datos = ZenteToProvider.GetInstance().DataSet;
				_manager = manager;
				this.Init();
				this.InitDatos();
			}
			catch
			{
				// Destruir el objeto para evitar recursos no usados.
				base.Dispose( true );

				// Continuar con la pila de excepciones.
				throw;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// El objeto encargado de comuncarse con los dispositivos.
		/// </summary>
		public AoMensajeManager MensajeManager
		{
			// The cast only succeeds when the injected manager is an AoMensajeManager; any other
			// implementation throws InvalidCastException here.
			get { return (AoMensajeManager) _manager; }
		}
		#endregion

		#region Functions
		private void Init()
		{
		}

		/// <summary>
		/// Event handlers are attached only when a dataset exists. RegistrarMensajesDB still runs
		/// and returns early on its own null check.
		/// </summary>
		private void InitDatos()
		{
			if (_datos != null)
			{
				#region Eventos

				_datos.Mensajes.MensajesRowChanged +=
					new ZenteToSet.MensajesRowChangeEventHandler( _datos_Mensajes_MensajesRowChanged );
				// Deleting events fire before the row is removed, so the handlers can still read
				// its parent message and device rows.
				_datos.Mensajes.MensajesRowDeleting +=
					new ZenteToSet.MensajesRowChangeEventHandler( _datos_Mensajes_MensajesRowDeleting );

				_datos.DispositivosMensaje.DispositivosMensajeRowChanged +=
					new ZenteToSet.DispositivosMensajeRowChangeEventHandler(
						_datos_DispositivosMensaje_DispositivosMensajesRowChanged );
				_datos.DispositivosMensaje.DispositivosMensajeRowDeleting +=
					new ZenteToSet.DispositivosMensajeRowChangeEventHandler(
						_datos_DispositivosMensaje_DispositivosMensajesRowDeleting );

				_datos.RelesMensajes.RelesMensajesRowChanged +=
					new ZenteToSet.RelesMensajesRowChangeEventHandler( _datos_RelesMensajes_RelesMensajesRowChanged );
				_datos.RelesMensajes.RelesMensajesRowDeleting +=
					new ZenteToSet.RelesMensajesRowChangeEventHandler( _datos_RelesMensajes_RelesMensajesRowDeleting );

				#endregion
			}

			// Registrar los mensajes.
			this.RegistrarMensajesDB();
		}

		/// <summary>
		/// Rebuilds the manager from the dataset and returns how many message rows were registered,
		/// or 0 when there is no dataset.
		/// </summary>
		private int RegistrarMensajesDB()
		{
			if (_datos == null)
			{
				return 0;
			}

			AppSettings ajustesAplicacion = AppSettingManager.Cargar();
			// Habilitado is set from the stored settings before the change handler is attached, so
			// loading the initial value does not trigger a write back to the settings.
			_manager.Habilitado = ajustesAplicacion.MensajesProgramadosHabilitados;
			_manager.HabilitadoChanged += _manager_HabilitadoChanged;

			ZenteToSet.MensajesRow[] mensajes;
			ZenteToSet.DispositivosMensajeRow[] dispositivos;
			ZenteToSet.RelesMensajesRow[] rels;

			// Limpiar los datos si es necesario.
			_manager.BorrarTodosMensajes();

			// An empty filter selects every row, sorted ascending by Inicio.
			mensajes = (ZenteToSet.MensajesRow[]) _datos.Mensajes.Select( "", "Inicio" );
			for (int i = 0; i < mensajes.Length; i++)
			{
				// Añadir los mensajes programados.
				ZenteToSet.MensajesRow mensaje = mensajes[i];
				// Device and relay handlers look the message up by UID, so it has to be registered
				// first.
				this.OnNuevoMensaje( mensaje );

				// Añadir los equipos lógicos de cada mensaje.
				dispositivos = mensaje.GetDispositivosMensajeRows();
				for (int j = 0; j < dispositivos.Length; j++)
				{
					ZenteToSet.DispositivosMensajeRow dispositivoMnsj = dispositivos[j];
					// Relies on the parent message having just been registered.
					this.OnNuevoDispositivoMensaje( dispositivoMnsj );
				}

				// Añadir los relés de cada mensaje.
				rels = mensaje.GetRelesMensajesRows();
				for (int j = 0; j < rels.Length; j++)
				{
					ZenteToSet.RelesMensajesRow bandaRelsMensaje = rels[j];
					// Relays run after the devices, so a relay on a device that plays audio is
					// added to the DeviceActions entry the device loop already created.
					this.OnReleMensajeNuevo( bandaRelsMensaje );
				}
			}

			return mensajes.Length;
		}

		/// <summary>
		/// Copies a message row into a new AoMensajeProgramado and hands it to the manager. A null
		/// row is ignored.
		/// </summary>
		private void OnNuevoMensaje( ZenteToSet.MensajesRow mensaje )
		{
			if (mensaje != null)
			{
				AoMensajeProgramado programado = new AoMensajeProgramado();
				programado.Nombre = mensaje.Nombre;
				programado.Inicio = mensaje.Inicio;
				programado.ID = mensaje.UID;
				programado.LimitadoPorFechas = mensaje.EsLimitadoFecha;
				programado.Calidad = (AudioQuality) mensaje.Calidad;
				if (mensaje.EsCiclo)
				{
					programado.FinPeriodo = mensaje.FinPeriodo;
					// SegundosPeriodo is taken as whole seconds: 90 becomes 00:01:30. A non-cyclic
					// message gets a zero repetition and keeps its default FinPeriodo.
					TimeSpan repeticion = new TimeSpan( 0, 0, mensaje.SegundosPeriodo );
					programado.Repeticion = repeticion;
				}
				else
				{
					programado.Repeticion = TimeSpan.Zero;
				}

				// Start and end dates are copied only for date-limited messages.
				if (programado.LimitadoPorFechas)
				{
					programado.FechaInicio = mensaje.FechaInicio;
					programado.FechaFin = mensaje.FechaFin;
				}

				programado.Fuente = mensaje.Path;
				programado.TipoFuente = (EventSourceType) mensaje.TipoFuente;
				programado.SetDias( mensaje.DiasSemana );
				programado.AudioPrevio = mensaje.AudioPrevio;
				programado.AudioCierre = mensaje.AudioCierre;

				programado.TieneVolumenGeneral = mensaje.TieneVolumenGeneral;
				programado.VolumenGeneral = mensaje.ValorVolumenGeneral;

				TimeSpan? tiempoLimite;
				// The limit always becomes a non-null TimeSpan here, so a LimiteDuracion of 0
				// gives TimeSpan.Zero.
				tiempoLimite = TimeSpan.FromSeconds( mensaje.LimiteDuracion );
				programado.DuracionLimite = tiempoLimite;

				_manager.NuevoMensaje( programado );
			}
		}

		/// <summary>
		/// Removes the message from the manager by UID. A failed removal is only logged at debug
		/// level.
		/// </summary>
		private void OnMensajeBorrado( ZenteToSet.MensajesRow mensaje )
		{
			// The UID is read from the Original row version when the row has one; a row never
			// accepted uses its current value.
			Guid guid = mensaje.HasVersion( DataRowVersion.Original )
				? (Guid) mensaje["UID", DataRowVersion.Original]
				: mensaje.UID;

			if (mensaje != null)
			{
				// Borrado del mensaje, por tanto borramos los equipos lógicos.
				if (!_manager.BorrarMensaje( guid ))
				{
					if (_logger.IsDebugEnabled)
					{
						_logger.DebugFormat( "Falló el borrado del mensaje ID {0}.", guid );
					}
				}
			}
		}

		/// <summary>
		/// Builds a replacement object and passes it to EditarMensaje under the stored message's
		/// ID. A message that is not registered is only logged and is not added.
		/// </summary>
		private void OnMensajeEditado( ZenteToSet.MensajesRow mensaje )
		{
			if (mensaje != null)
			{
				AoMensajeProgramado nuevo = new AoMensajeProgramado();

				Guid guid = mensaje.UID;
				AoMensajeProgramado programado = _manager.MensajePorID( guid );
				if (programado != null)
				{
					nuevo.Nombre = mensaje.Nombre;
					nuevo.Inicio = mensaje.Inicio;
					nuevo.LimitadoPorFechas = mensaje.EsLimitadoFecha;
					nuevo.Fuente = mensaje.Path;
					nuevo.TipoFuente = (EventSourceType) mensaje.TipoFuente;
					nuevo.SetDias( mensaje.DiasSemana );

					nuevo.ID = mensaje.UID;
					nuevo.Calidad = (AudioQuality) mensaje.Calidad;
					nuevo.AudioPrevio = mensaje.AudioPrevio;
					nuevo.AudioCierre = mensaje.AudioCierre;

					nuevo.TieneVolumenGeneral = mensaje.TieneVolumenGeneral;
					nuevo.VolumenGeneral = mensaje.ValorVolumenGeneral;

					if (mensaje.EsCiclo)
					{
						nuevo.FinPeriodo = mensaje.FinPeriodo;
						TimeSpan repeticion = new TimeSpan( 0, 0, mensaje.SegundosPeriodo );
						nuevo.Repeticion = repeticion;
					}
					else
					{
						nuevo.Repeticion = TimeSpan.Zero;
					}

					if (nuevo.LimitadoPorFechas)
					{
						nuevo.FechaInicio = mensaje.FechaInicio;
						nuevo.FechaFin = mensaje.FechaFin;
					}

					// A message row holds no device or relay data, so the actions already built
					// for the stored message carry over to the replacement.
					nuevo.Acciones = programado.Acciones;

					TimeSpan? tiempoLimite;
					// A positive limit of 30 becomes 00:00:30. Zero or a negative value leaves the
					// limit null.
					if (mensaje.LimiteDuracion > 0)
					{
						tiempoLimite = TimeSpan.FromSeconds( mensaje.LimiteDuracion );
					}
					else
					{
						tiempoLimite = null;
					}
					nuevo.DuracionLimite = tiempoLimite;

					if (!_manager.EditarMensaje( programado.ID, nuevo ))
					{
						if (_logger.IsDebugEnabled)
						{
							_logger.DebugFormat(
								"Falló el editado del mensaje ID {0}. No se pudo editar.",
								mensaje.ID );
						}
					}
				}
				else
				{
					if (_logger.IsDebugEnabled)
					{
						_logger.DebugFormat(
							"Falló el editado del mensaje ID {0}. El mensaje no esta programado.",
							mensaje.ID );
					}
				}
			}
		}

		/// <summary>
		/// Marks the row's device, identified by MAC, as playing audio in its message. If no entry
		/// exists for that MAC, a new DeviceActions entry is created with audio enabled.
		/// </summary>
		private void OnNuevoDispositivoMensaje( ZenteToSet.DispositivosMensajeRow dispositivo )
		{
			if (dispositivo != null)
			{
				Guid guid = dispositivo.MensajesRow.UID;
				AoMensajeProgramado programado = _manager.MensajePorID( guid );
				if (programado != null)
				{
					// Comprobar si ya existe el dispositivo en el mensaje: una acción que solo
					// tenía relés pasa a reproducir el audio.
					string mac = dispositivo.DispositivosRow.MAC;
					if (programado.ContieneDispositivo( mac ))
					{
						// The device already has an entry through its relays, so that entry is
						// switched to play audio instead of being added a second time.
						programado.Acciones[mac].PlayAudio = true;
					}
					else
					{
						programado.Acciones.Add( new DeviceActions( mac, true ) );
					}
				}
				else
				{
					if (_logger.IsDebugEnabled)
					{
						_logger.DebugFormat(
							"No se pudo añadir un dispositivo. El mensaje {0} no estaba programado.",
							dispositivo.MensajesRow.Nombre );
					}
				}
			}
		}

		/// <summary>
		/// Turns audio off for the device but keeps its DeviceActions entry, so any relays listed
		/// for it still apply.
		/// </summary>
		private void OnDipositivoMensajeBorrado( ZenteToSet.DispositivosMensajeRow dispositivo )
		{
			if (dispositivo != null)
			{
				Guid guid = dispositivo.MensajesRow.UID;
				AoMensajeProgramado programado = _manager.MensajePorID( guid );
				if (programado != null)
				{
					// Comprobar si ya existe la acción en el mensaje.
					if (!programado.Acciones.ContainsDevice( dispositivo.DispositivosRow.MAC ))
					{
						if (_logger.IsDebugEnabled)
						{
							_logger.DebugFormat(
								"Fallo el borrado de un dispositivo de mensaje {0}. El dispositivo no usado en él",
								dispositivo.ID );
						}
					}
					else
					{
						programado.Acciones[dispositivo.DispositivosRow.MAC].PlayAudio =
							false;
					}
				}
				else
				{
					if (_logger.IsDebugEnabled)
					{
						_logger.DebugFormat(
							"Falló el borrado de un dispositivo de mensaje {1}. El mensaje {0} no esta en cola",
							dispositivo.MensajesRow.ID,
							dispositivo.DispositivosRow.ID );
					}
				}
			}
		}

		/// <summary>
		/// Adds the relay name to the device's entry, creating the entry with the single-argument
		/// DeviceActions constructor first if the MAC has none.
		/// </summary>
		private void OnReleMensajeNuevo( ZenteToSet.RelesMensajesRow rele )
		{
			Guid guid = rele.MensajesRow.UID;
			AoMensajeProgramado programado = _manager.MensajePorID( guid );
			if (programado != null)
			{
				string mac = rele.DispositivosRow.MAC;
				// A relay of a device that plays no audio in the message gets an action of its own.
				if (!programado.ContieneDispositivo( mac ))
				{
					programado.Acciones.Add( new DeviceActions( mac ) );
				}
				programado.Acciones[mac].Relays.Add( rele.NombreRele );
			}
			else
			{
				if (_logger.IsDebugEnabled)
				{
					_logger.DebugFormat(
						"No se pudo añadir un rele. El mensaje {0} no estaba programado.",
						rele.MensajesRow.Nombre );
				}
			}
		}

		/// <summary>
		/// Removes the relay name from the device's entry. The entry itself stays even if its relay
		/// list becomes empty. A message that is not registered is skipped without logging.
		/// </summary>
		private void OnReleMensajeBorrado( ZenteToSet.RelesMensajesRow rele )
		{
			Guid guid = rele.MensajesRow.UID;
			AoMensajeProgramado programado = _manager.MensajePorID( guid );
			if (programado != null)
			{
				string mac = rele.DispositivosRow.MAC;
				if (programado.ContieneDispositivo( mac ))
				{
					programado.Acciones[mac].Relays.Remove( rele.NombreRele );
				}
			}
		}

		#endregion

		#region Events
		/// <summary>
		/// Only Add and Change are handled here. Deletions arrive through the deleting event, and
		/// other actions such as Commit or Rollback are ignored.
		/// </summary>
		private void _datos_Mensajes_MensajesRowChanged( object sender, ZenteToSet.MensajesRowChangeEvent e )
		{
			switch (e.Action)
			{
				case DataRowAction.Change:
					this.OnMensajeEditado( (ZenteToSet.MensajesRow) e.Row );
					break;

				case DataRowAction.Add:
					this.OnNuevoMensaje( (ZenteToSet.MensajesRow) e.Row );
					break;
			}
		}

		private void _datos_DispositivosMensaje_DispositivosMensajesRowChanged( object sender,
		                                                                        ZenteToSet.
			                                                                        DispositivosMensajeRowChangeEvent e )
		{
			// Only added device rows are applied. Changes to an existing device-message row do not
			// reach the manager.
			switch (e.Action)
			{
				case DataRowAction.Add:
					this.OnNuevoDispositivoMensaje( (ZenteToSet.DispositivosMensajeRow) e.Row );
					break;
			}
		}

		private void _datos_Mensajes_MensajesRowDeleting( object sender, ZenteToSet.MensajesRowChangeEvent e )
		{
			this.OnMensajeBorrado( (ZenteToSet.MensajesRow) e.Row );
		}

		private void _datos_DispositivosMensaje_DispositivosMensajesRowDeleting( object sender,
		                                                                         ZenteToSet.
			                                                                         DispositivosMensajeRowChangeEvent e )
		{
			this.OnDipositivoMensajeBorrado( (ZenteToSet.DispositivosMensajeRow) e.Row );
		}

		private void _datos_RelesMensajes_RelesMensajesRowChanged( object sender,
		                                                           ZenteToSet.RelesMensajesRowChangeEvent e )
		{
			switch (e.Action)
			{
				case DataRowAction.Add:
					this.OnReleMensajeNuevo( (ZenteToSet.RelesMensajesRow) e.Row );
					break;
			}
		}

		private void _datos_RelesMensajes_RelesMensajesRowDeleting( object sender,
		                                                            ZenteToSet.RelesMensajesRowChangeEvent
			                                                            e )
		{
			this.OnReleMensajeBorrado( (ZenteToSet.RelesMensajesRow) e.Row );
		}

		/// <summary>
		/// Reloads the stored settings and saves them only when the stored flag differs from the
		/// manager's current Habilitado value.
		/// </summary>
		private void _manager_HabilitadoChanged( object sender, EventArgs e )
		{
			AppSettings settings;
			AppSettingManager manager = new AppSettingManager();
			settings = manager.CargarDatos();

			if (settings.MensajesProgramadosHabilitados != _manager.Habilitado)
			{
				settings.MensajesProgramadosHabilitados = _manager.Habilitado;
				manager.GuardarDatos( settings );
			}
		}

		#endregion
	}
}
