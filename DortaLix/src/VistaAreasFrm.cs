using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents;
using AoComponents.UI.Legacy;
using Evbeto.AIP;
using TelveRel;
using ZenteTo;

namespace DortaLix
{
	/// <summary>
	/// The areas view (an MDI child): the devices of the chosen area on its plan, each at its
	/// stored position (PosX, PosY as fractions of the plan), green when connected and grey when
	/// not, with the channel it plays. A device dragged to another place keeps it. An area published on the event
	/// aggregator (the Áreas menu) is chosen and the view shown.
	/// </summary>
	public class VistaAreasFrm : Form, ICulturizable, IHandle<ZenteToSet.AreasRow>
	{
		private readonly IDeviceControl _deviceControl;
		private readonly IAudioStreamControl _audioStreamControl;
		private readonly ComboBox _cboxAreas = new ComboBox();
		private readonly Panel _plano = new Panel();
		private Label _arrastrando;
		private Point _origenArrastre;

		public VistaAreasFrm(IDeviceControl deviceControl, IAudioStreamControl audioStreamControl)
		{
			_deviceControl = deviceControl;
			_audioStreamControl = audioStreamControl;

			Size = new Size(500, 400);
			ShowInTaskbar = false;
			_cboxAreas.Dock = DockStyle.Top;
			_cboxAreas.DropDownStyle = ComboBoxStyle.DropDownList;
			_cboxAreas.DisplayMember = "Nombre";
			_plano.Dock = DockStyle.Fill;
			_plano.BackColor = Color.White;
			_plano.BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(_plano);
			Controls.Add(_cboxAreas);

			var datos = ZenteToProvider.GetInstance().DataSet;
			_cboxAreas.SelectedIndexChanged += (s, e) => CargarPlano();
			_plano.Resize += (s, e) => CargarPlano();
			datos.Areas.AreasRowChanged += Areas_AreasRowChanged;
			datos.DispositivosAreas.RowChanged += DispositivosAreas_Cambio;
			datos.DispositivosAreas.RowDeleted += DispositivosAreas_Cambio;
			_deviceControl.DeviceConnected += Dispositivos_Cambio;
			_deviceControl.DeviceDisconnected += Dispositivos_Cambio;
			_audioStreamControl.DeviceJoinedStream += Dispositivos_Cambio;
			_audioStreamControl.DeviceLeftStream += Dispositivos_Cambio;
			FormClosed += (s, e) =>
			{
				datos.Areas.AreasRowChanged -= Areas_AreasRowChanged;
				datos.DispositivosAreas.RowChanged -= DispositivosAreas_Cambio;
				datos.DispositivosAreas.RowDeleted -= DispositivosAreas_Cambio;
				_deviceControl.DeviceConnected -= Dispositivos_Cambio;
				_deviceControl.DeviceDisconnected -= Dispositivos_Cambio;
				_audioStreamControl.DeviceJoinedStream -= Dispositivos_Cambio;
				_audioStreamControl.DeviceLeftStream -= Dispositivos_Cambio;
			};
			ServiceLocator.Instancia().Resolve<IEventAggregator>().Subscribe(this);

			CargarAreas();
			CargarIdiomaActual();
		}

		/// <summary>
		/// Null as well once the chosen area has been deleted.
		/// </summary>
		private ZenteToSet.AreasRow AreaSeleccionada
		{
			get
			{
				var area = _cboxAreas.SelectedItem as ZenteToSet.AreasRow;
				return area != null && Existe(area) ? area : null;
			}
		}

		private static bool Existe(System.Data.DataRow fila)
		{
			return fila.RowState != System.Data.DataRowState.Deleted && fila.RowState != System.Data.DataRowState.Detached;
		}

		public virtual void CargarIdiomaActual()
		{
			Text = new AppResourceManager().GetString("common.areas");
		}

		public virtual void Handle(ZenteToSet.AreasRow message)
		{
			_cboxAreas.SelectedItem = _cboxAreas.Items.Cast<ZenteToSet.AreasRow>().FirstOrDefault(a => a.ID == message.ID);
			TelveRel.Winforms.WindowManager.Current.Show(this);
		}

		private void Areas_AreasRowChanged(object sender, ZenteToSet.AreasRowChangeEvent e)
		{
			CargarAreas();
		}

		private void DispositivosAreas_Cambio(object sender, System.Data.DataRowChangeEventArgs e)
		{
			CargarPlano();
		}

		private void Dispositivos_Cambio(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(CargarPlano));
			}
			else
			{
				CargarPlano();
			}
		}

		/// <summary>
		/// Keeps the chosen area when it still exists; else the first one is chosen.
		/// </summary>
		private void CargarAreas()
		{
			long? anterior = AreaSeleccionada?.ID;
			var areas = ZenteToProvider.GetInstance().DataSet.Areas.Cast<ZenteToSet.AreasRow>()
				.Where(Existe)
				.ToArray();
			_cboxAreas.Items.Clear();
			_cboxAreas.Items.AddRange(areas);
			_cboxAreas.SelectedItem = areas.FirstOrDefault(a => a.ID == anterior) ?? areas.FirstOrDefault();
			CargarPlano();
		}

		private void CargarPlano()
		{
			_plano.SuspendLayout();
			foreach (Control control in _plano.Controls.Cast<Control>().ToList())
			{
				control.Dispose();
			}
			var area = AreaSeleccionada;
			if (area != null)
			{
				foreach (var relacion in area.GetDispositivosAreasRows())
				{
					var dispositivo = relacion.DispositivosRow;
					if (dispositivo == null)
					{
						continue;
					}
					var estado = _deviceControl.DeviceByMac(dispositivo.MAC);
					bool conectado = estado != null;
					var etiqueta = new Label
					{
						Text = estado?.CurrentStream == null ? dispositivo.Nombre : dispositivo.Nombre + " - " + estado.CurrentStream.Name,
						Tag = dispositivo,
						BackColor = conectado ? Color.PaleGreen : Color.LightGray,
						BorderStyle = BorderStyle.FixedSingle,
						Cursor = Cursors.SizeAll,
					};
					etiqueta.Size = new Size(etiqueta.PreferredWidth + 6, etiqueta.Font.Height + 6);
					etiqueta.Location = new Point((int)(dispositivo.PosX * _plano.ClientSize.Width), (int)(dispositivo.PosY * _plano.ClientSize.Height));
					etiqueta.MouseDown += Etiqueta_MouseDown;
					etiqueta.MouseMove += Etiqueta_MouseMove;
					etiqueta.MouseUp += Etiqueta_MouseUp;
					_plano.Controls.Add(etiqueta);
				}
			}
			_plano.ResumeLayout();
		}

		private void Etiqueta_MouseDown(object sender, MouseEventArgs e)
		{
			_arrastrando = (Label)sender;
			_origenArrastre = e.Location;
		}

		private void Etiqueta_MouseMove(object sender, MouseEventArgs e)
		{
			if (_arrastrando == sender)
			{
				_arrastrando.Location = new Point(_arrastrando.Left + e.X - _origenArrastre.X, _arrastrando.Top + e.Y - _origenArrastre.Y);
			}
		}

		/// <summary>
		/// Stores the dropped place as fractions of the plan, kept within it.
		/// </summary>
		private void Etiqueta_MouseUp(object sender, MouseEventArgs e)
		{
			if (_arrastrando != sender)
			{
				return;
			}
			var dispositivo = (ZenteToSet.DispositivosRow)_arrastrando.Tag;
			_arrastrando = null;
			dispositivo.PosX = Math.Max(0.0, Math.Min(1.0, (double)((Label)sender).Left / Math.Max(1, _plano.ClientSize.Width)));
			dispositivo.PosY = Math.Max(0.0, Math.Min(1.0, (double)((Label)sender).Top / Math.Max(1, _plano.ClientSize.Height)));
			var proveedor = ZenteToProvider.GetInstance();
			proveedor.Adaptadores.Manager.UpdateAll(proveedor.DataSet);
		}
	}
}
