using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AoComponents;
using AoComponents.Logging;
using AoComponents.Services;
using AoComponents.Services.Auth;
using AoComponents.UI.Legacy;
using ZenteTo;

namespace DortaLix
{
	/// <summary>
	/// The user activity log (an MDI child): what the daily log files in the data folder hold,
	/// and what the user logger has reported since the start, filtered by the options of
	/// OpcionesVisorLog (dates, times of day, types; no type ticked shows every type). The log
	/// settings (ConfiguracionLogDialog) need the password.
	/// </summary>
	public class VisorLog : Form, ICulturizable
	{
		private readonly ProxyAppender _appender;
		private readonly string _nombreRed;
		private readonly IAuthService _auth;
		private readonly ListView _lista = new ListView();
		private readonly ToolStrip _barra = new ToolStrip();
		private readonly ToolStripButton _btFiltro = new ToolStripButton();
		private readonly ToolStripButton _btConfiguracion = new ToolStripButton();
		private readonly ToolStripButton _btRefrescar = new ToolStripButton();
		private readonly ColumnHeader _colInicio = new ColumnHeader { Width = 130 };
		private readonly ColumnHeader _colFin = new ColumnHeader { Width = 130 };
		private readonly ColumnHeader _colTipo = new ColumnHeader { Width = 150 };
		private readonly ColumnHeader _colNombre = new ColumnHeader { Width = 160 };
		private readonly ColumnHeader _colDispositivos = new ColumnHeader { Width = 200 };
		private readonly OpcionesVisorLog _filtro = new OpcionesVisorLog();
		private readonly List<SucesoAbstract> _recibidos = new List<SucesoAbstract>();

		public VisorLog(ProxyAppender appender, string nombreRed, IAuthService auth)
		{
			_appender = appender;
			_nombreRed = nombreRed;
			_auth = auth;

			Size = new Size(720, 300);
			ShowInTaskbar = false;
			_barra.Items.AddRange(new ToolStripItem[] { _btFiltro, _btConfiguracion, _btRefrescar });
			_lista.Dock = DockStyle.Fill;
			_lista.View = View.Details;
			_lista.FullRowSelect = true;
			_lista.Columns.AddRange(new[] { _colInicio, _colFin, _colTipo, _colNombre, _colDispositivos });
			Controls.Add(_lista);
			Controls.Add(_barra);

			_btFiltro.Click += (s, e) => EditarFiltro();
			_btConfiguracion.Click += (s, e) => AbrirConfiguracion();
			_btRefrescar.Click += (s, e) => CargarLog();
			_appender.SucesoFinito += _appender_SucesoFinito;
			_appender.SucesoPuntual += _appender_SucesoPuntual;
			var logger = UserLoggerController.Instancia();
			if (logger != null)
			{
				logger.Invalidado += Logger_Invalidado;
			}
			FormClosed += (s, e) =>
			{
				_appender.SucesoFinito -= _appender_SucesoFinito;
				_appender.SucesoPuntual -= _appender_SucesoPuntual;
				if (logger != null)
				{
					logger.Invalidado -= Logger_Invalidado;
				}
			};
			Disposed += (s, e) => _filtro.Dispose();
			VisibleChanged += (s, e) =>
			{
				if (Visible)
				{
					CargarLog();
				}
			};
			CargarIdiomaActual();
		}

		public virtual void CargarIdiomaActual()
		{
			var recursos = new AppResourceManager();
			Text = string.Format("{0} - {1}", recursos.GetString("mainfrm._accesorapidovisorlogs.text"), _nombreRed);
			_btFiltro.Text = recursos.GetString("opcionesvisorlog.text");
			_btConfiguracion.Text = recursos.GetString("configuracionloglannetor.text");
			_btRefrescar.Text = recursos.GetString("visorlog.refrescar");
			_colInicio.Text = recursos.GetString("common.inicio");
			_colFin.Text = recursos.GetString("common.fin");
			_colTipo.Text = recursos.GetString("common.tipo");
			_colNombre.Text = recursos.GetString("common.nombre");
			_colDispositivos.Text = recursos.GetString("common.dispositivos");
		}

		/// <summary>
		/// The same options dialog each time, so it shows the filter in force.
		/// </summary>
		private void EditarFiltro()
		{
			if (_filtro.ShowDialog(this) == DialogResult.OK)
			{
				CargarLog();
			}
		}

		private OpcionesVisorLog.OpcionesFiltrado Opciones
		{
			get { return _filtro.Opciones; }
		}

		private void AbrirConfiguracion()
		{
			if (!_auth.Elevate())
			{
				return;
			}
			using (var dialogo = new ConfiguracionLogDialog())
			{
				dialogo.ShowDialog(this);
			}
			CargarLog();
		}

		/// <summary>
		/// Reads every daily log file of the data folder (one that can't be read is left out),
		/// and adds what the logger reported since the start and the files don't hold yet: the
		/// log files are written in batches.
		/// </summary>
		private void CargarLog()
		{
			var carpeta = ZenteToProvider.GetInstance().Directorio;
			var finitos = new List<SucesoFinito>();
			var puntuales = new List<SucesoPuntual>();
			foreach (var archivo in Directory.GetFiles(carpeta, "log_*.xml"))
			{
				finitos.AddRange(XmlLogReader.SucesosFinitos(archivo) ?? Enumerable.Empty<SucesoFinito>());
				puntuales.AddRange(XmlLogReader.SucesosPuntuales(archivo) ?? Enumerable.Empty<SucesoPuntual>());
			}
			lock (_recibidos)
			{
				var leidos = new HashSet<Guid>(finitos.Select(f => f.UID).Concat(puntuales.Select(p => p.UID)));
				finitos.AddRange(_recibidos.OfType<SucesoFinito>().Where(f => !leidos.Contains(f.UID)));
				puntuales.AddRange(_recibidos.OfType<SucesoPuntual>().Where(p => !leidos.Contains(p.UID)));
			}
			var filas = finitos.Where(Filtrar).Select(Fila).Concat(puntuales.Where(Filtrar).Select(Fila));
			_lista.BeginUpdate();
			_lista.Items.Clear();
			_lista.Items.AddRange(filas.OrderByDescending(f => (DateTime)f.Tag).ToArray());
			_lista.EndUpdate();
		}

		/// <summary>
		/// The log files were cleared or imported: they hold the log now, nothing kept before.
		/// </summary>
		private void Logger_Invalidado(object sender, EventArgs e)
		{
			lock (_recibidos)
			{
				_recibidos.Clear();
			}
			CargarLog();
		}

		private void _appender_SucesoFinito(object sender, ProxySucesoFinitoEventArgs e)
		{
			Anadir(e.Suceso, Filtrar(e.Suceso) ? Fila(e.Suceso) : null);
		}

		private void _appender_SucesoPuntual(object sender, ProxySucesoPuntualEventArgs e)
		{
			Anadir(e.Suceso, Filtrar(e.Suceso) ? Fila(e.Suceso) : null);
		}

		/// <summary>
		/// Kept for the next load; shown first at once while the window is up. Entries arrive on
		/// any thread.
		/// </summary>
		private void Anadir(SucesoAbstract suceso, ListViewItem fila)
		{
			lock (_recibidos)
			{
				_recibidos.Add(suceso);
			}
			if (fila == null || !IsHandleCreated || !Visible)
			{
				return;
			}
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => _lista.Items.Insert(0, fila)));
			}
			else
			{
				_lista.Items.Insert(0, fila);
			}
		}

		private bool Filtrar(SucesoFinito suceso)
		{
			return EnFechaYHora(suceso.Inicio)
				&& (SinTipos || Opciones.SucesosFinitos.Contains(suceso.Tipo));
		}

		private bool Filtrar(SucesoPuntual suceso)
		{
			return EnFechaYHora(suceso.Inicio)
				&& (SinTipos || Opciones.SucesosPuntuales.Contains(suceso.Tipo));
		}

		private bool SinTipos
		{
			get { return Opciones.SucesosFinitos.Count == 0 && Opciones.SucesosPuntuales.Count == 0; }
		}

		/// <summary>
		/// The dates include both ends; an open bound (MinValue, MaxValue, -1 seconds) lets all
		/// through on its side.
		/// </summary>
		private bool EnFechaYHora(DateTime momento)
		{
			int segundos = (int)momento.TimeOfDay.TotalSeconds;
			return momento.Date >= Opciones.FechaInicio.Date
				&& momento.Date <= Opciones.FechaFin.Date
				&& (Opciones.SegundosDiaInicio < 0 || segundos >= Opciones.SegundosDiaInicio)
				&& (Opciones.SegundosDiaFin < 0 || segundos <= Opciones.SegundosDiaFin);
		}

		private ListViewItem Fila(SucesoFinito suceso)
		{
			var recursos = new AppResourceManager();
			var fila = new ListViewItem(suceso.Inicio.ToString("G")) { Tag = suceso.Inicio };
			fila.SubItems.Add(suceso.Fin.ToString("G"));
			fila.SubItems.Add(recursos.GetString("enum.aocomponents.tiposucesofinito." + suceso.Tipo));
			fila.SubItems.Add(suceso.Nombre);
			fila.SubItems.Add(string.Join(", ", (suceso.Dispositivos ?? new List<DispositivoSuceso>()).Select(d => d.Nombre)));
			return fila;
		}

		private ListViewItem Fila(SucesoPuntual suceso)
		{
			var recursos = new AppResourceManager();
			var fila = new ListViewItem(suceso.Inicio.ToString("G")) { Tag = suceso.Inicio };
			fila.SubItems.Add("");
			fila.SubItems.Add(recursos.GetString("enum.aocomponents.tiposucesopuntual." + suceso.Tipo));
			fila.SubItems.Add(suceso.Canal?.Name ?? suceso.Data ?? "");
			fila.SubItems.Add(suceso.Dispositivo?.Name ?? _nombreRed);
			return fila;
		}
	}
}
