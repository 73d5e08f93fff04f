/*
 * A modal form lists the areas of the shared dataset and edits them in place. Each action (create,
 * rename, delete, edit devices) changes rows, saves the whole dataset through Guardar, then
 * reloads the list, keeping the edited area selected. The buttons that need an area are enabled
 * only while one is selected.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents;
using AoComponents.UI.Dialogs;
using AoComponents.UI.Legacy;
using ZenteTo;

namespace DortaLix
{
	/// <summary>
	/// Manages the areas: create, rename and delete them and choose the devices of each. Every
	/// change is saved to the database at once.
	/// </summary>
	public class ListaAreasDialog : Form, ICulturizable
	{
		private readonly ListBox _listaAreas = new ListBox();
		private readonly Button _btNueva = new Button();
		private readonly Button _btRenombrar = new Button();
		private readonly Button _btBorrar = new Button();
		private readonly Button _btDispositivos = new Button();
		private readonly Button _btCerrar = new Button();
		/// <summary>
		/// The shared dataset: rows are changed directly, and Guardar writes them.
		/// </summary>
		private readonly ZenteToSet _datos = ZenteToProvider.GetInstance().DataSet;

		public ListaAreasDialog()
		{
			ClientSize = new Size(380, 260);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			_listaAreas.Dock = DockStyle.Fill;
			// Items are the AreasRow objects themselves, shown by Nombre, so SelectedItem casts
			// back to a row.
			_listaAreas.DisplayMember = "Nombre";
			var botones = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 130 };
			foreach (var boton in new[] { _btNueva, _btRenombrar, _btBorrar, _btDispositivos, _btCerrar })
			{
				boton.Width = 120;
				botones.Controls.Add(boton);
			}
			_btCerrar.DialogResult = DialogResult.Cancel;
			CancelButton = _btCerrar;
			Controls.Add(_listaAreas);
			Controls.Add(botones);

			_btNueva.Click += (s, e) => CrearArea();
			_btRenombrar.Click += (s, e) => RenombrarArea();
			_btBorrar.Click += (s, e) => BorrarArea();
			_btDispositivos.Click += (s, e) => EditarDispositivos();
			_listaAreas.SelectedIndexChanged += (s, e) => HabilitarBotones();

			// The list starts with nothing selected, so rename, delete and devices start disabled.
			CargarIdiomaActual();
			CargarAreas(null);
		}

		private ZenteToSet.AreasRow AreaSeleccionada
		{
			get { return _listaAreas.SelectedItem as ZenteToSet.AreasRow; }
		}

		public virtual void CargarIdiomaActual()
		{
			var recursos = new AppResourceManager();
			Text = recursos.GetString("mainfrm._menuopciongestionarareas.text");
			// Inside the prefix, "nueva" is looked up as "common.nueva"; after EndPrefix the full
			// key "listaareaslannetor.renombrar" is used as written.
			recursos.BeginPrefix("common");
			_btNueva.Text = recursos.GetString("nueva");
			_btBorrar.Text = recursos.GetString("borrar");
			_btDispositivos.Text = recursos.GetString("dispositivos");
			_btCerrar.Text = recursos.GetString("cerrar");
			recursos.EndPrefix();
			_btRenombrar.Text = recursos.GetString("listaareaslannetor.renombrar");
		}

		private void CargarAreas(ZenteToSet.AreasRow seleccionar)
		{
			_listaAreas.Items.Clear();
			// Rows deleted or detached but not yet saved are left out, and the rest are sorted by
			// name.
			_listaAreas.Items.AddRange(_datos.Areas.Cast<ZenteToSet.AreasRow>()
				.Where(a => a.RowState != DataRowState.Deleted && a.RowState != DataRowState.Detached)
				.OrderBy(a => a.Nombre).ToArray());
			// The same row object is in the new list, so this reselects it; null clears the
			// selection.
			_listaAreas.SelectedItem = seleccionar;
			HabilitarBotones();
		}

		private void HabilitarBotones()
		{
			bool hayArea = AreaSeleccionada != null;
			_btRenombrar.Enabled = hayArea;
			_btBorrar.Enabled = hayArea;
			_btDispositivos.Enabled = hayArea;
		}

		/// <summary>
		/// Asks for a name; null when cancelled, empty or already taken by another area.
		/// </summary>
		private string PedirNombre(string actual)
		{
			var recursos = new AppResourceManager();
			using (var dialogo = ServiceLocator.Instancia().Resolve<ICommonDialogs>().GetTextInput())
			{
				dialogo.Title = Text;
				dialogo.Caption = recursos.GetString("common.nombre");
				dialogo.Data = actual;
				dialogo.Show();
				// A null Data is treated as "" and the name is trimmed.
				string nombre = (dialogo.Data ?? "").Trim();
				// Any result other than true, a blank name, or the unchanged name gives null, so
				// renaming to the same name does nothing.
				if (dialogo.DialogResult != true || nombre.Length == 0 || nombre == actual)
				{
					return null;
				}
				// Deleted rows don't count, and names are compared exactly, so "Hall" and "hall"
				// are different names.
				if (_datos.Areas.Cast<ZenteToSet.AreasRow>().Any(a => a.RowState != DataRowState.Deleted && a.Nombre == nombre))
				{
					MessageBox.Show(recursos.GetString("listaareaslannetor.nombreusado"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
				return nombre;
			}
		}

		private void CrearArea()
		{
			// With "" as the current name, an empty input is rejected as blank.
			string nombre = PedirNombre("");
			if (nombre == null)
			{
				return;
			}
			var area = _datos.Areas.NewAreasRow();
			area.Nombre = nombre;
			_datos.Areas.AddAreasRow(area);
			Guardar();
			CargarAreas(area);
		}

		private void RenombrarArea()
		{
			var area = AreaSeleccionada;
			string nombre = PedirNombre(area.Nombre);
			if (nombre == null)
			{
				return;
			}
			area.Nombre = nombre;
			Guardar();
			CargarAreas(area);
		}

		/// <summary>
		/// Deletes the area after confirmation, and with it the devices' membership of it.
		/// </summary>
		private void BorrarArea()
		{
			var area = AreaSeleccionada;
			var recursos = new AppResourceManager();
			if (MessageBox.Show(recursos.GetString("listaareaslannetor.preguntaborrar", area.Nombre), Text,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			// The membership rows are deleted first, so none still points at the deleted area when
			// Guardar writes.
			foreach (var relacion in area.GetDispositivosAreasRows())
			{
				relacion.Delete();
			}
			area.Delete();
			Guardar();
			CargarAreas(null);
		}

		/// <summary>
		/// The devices of the area are chosen among the known ones; those added and removed
		/// change its membership.
		/// </summary>
		private void EditarDispositivos()
		{
			var area = AreaSeleccionada;
			var relaciones = area.GetDispositivosAreasRows();
			// MACs of the current members, taken before the editor opens; the added and removed
			// sets are worked out against this list.
			string[] antes = relaciones.Select(r => r.DispositivosRow.MAC).ToArray();
			using (var editor = ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino())
			{
				editor.Titulo = area.Nombre;
				editor.MacsSeleccionadas = antes;
				if (editor.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				foreach (string mac in Utiles.ItemsAdded(antes, editor.MacsSeleccionadas))
				{
					// A MAC with no known device is skipped, and no membership is created for it.
					var dispositivo = _datos.Dispositivos.FindByMAC(mac);
					if (dispositivo != null)
					{
						var relacion = _datos.DispositivosAreas.NewDispositivosAreasRow();
						relacion.AreasRow = area;
						relacion.DispositivosRow = dispositivo;
						_datos.DispositivosAreas.AddDispositivosAreasRow(relacion);
					}
				}
				foreach (string mac in Utiles.ItemsRemoved(antes, editor.MacsSeleccionadas))
				{
					// Found among the memberships read before the editor, so the row removed is
					// one that existed then.
					relaciones.First(r => r.DispositivosRow.MAC == mac).Delete();
				}
			}
			// Reached only after OK; a cancelled editor returns above without saving.
			Guardar();
		}

		private void Guardar()
		{
			// The whole dataset is written, so all pending row changes are saved together.
			ZenteToProvider.GetInstance().Adaptadores.Manager.UpdateAll(_datos);
		}
	}
}
