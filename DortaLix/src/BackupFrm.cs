/*
 * Shows a fixed-size dialog that saves the application's data directory into a .xai backup file
 * and restores a backup chosen from a folder tree. Picking a folder in the tree fills the list
 * with the valid backups found there. Loading first offers to save the current data. It then
 * copies the data directory to a temp folder, empties the directory and unpacks the selected
 * backup. If deleting or unpacking fails, the copy is moved back. Modo decides which buttons show,
 * the window title, and the DialogResult returned after a successful load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using AoComponents.UI.Legacy;
using ZenteTo;

namespace DortaLix
{
	public class BackupFrm : SecureForm, ICulturizable
	{
		private Button _btSalir;
		private Button _btCargar;
		private Label _lbBackups;
		private Button _btGuardar;
		private DorteVik.ExplorerTreeView _explorer;
		private ListBox _listaBackups;
		private Label _lbDescripcion;

		[DebuggerNonUserCode]
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool A_0)
		{
			// When disposing from code, child components go first, and the finally makes sure the
			// base form is still disposed if that throws.
			if (A_0)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		private IContainer components;

		/// <summary>
		/// If InitializeComponent or Init throws, flag stays false and the half-built form is
		/// disposed before the exception propagates.
		/// </summary>
		public BackupFrm()
		{
			bool flag = false;
			try
			{
				this.InitializeComponent();
				this.Init();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
		    this._btSalir = new System.Windows.Forms.Button();
		    this._btCargar = new System.Windows.Forms.Button();
		    this._lbBackups = new System.Windows.Forms.Label();
		    this._btGuardar = new System.Windows.Forms.Button();
		    this._explorer = new DorteVik.ExplorerTreeView();
		    this._listaBackups = new System.Windows.Forms.ListBox();
		    this._lbDescripcion = new System.Windows.Forms.Label();
		    this.SuspendLayout();
		    // 
		    // _btSalir
		    // 
		    this._btSalir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this._btSalir.Location = new System.Drawing.Point(406, 277);
		    this._btSalir.Name = "_btSalir";
		    this._btSalir.Size = new System.Drawing.Size(75, 23);
		    this._btSalir.TabIndex = 0;
		    this._btSalir.Text = "_SALIR_";
		    this._btSalir.UseVisualStyleBackColor = true;
		    // 
		    // _btCargar
		    // 
		    this._btCargar.Location = new System.Drawing.Point(406, 228);
		    this._btCargar.Name = "_btCargar";
		    this._btCargar.Size = new System.Drawing.Size(75, 23);
		    this._btCargar.TabIndex = 1;
		    this._btCargar.Text = "_CARGAR_";
		    this._btCargar.UseVisualStyleBackColor = true;
		    // 
		    // _lbBackups
		    // 
		    this._lbBackups.AutoSize = true;
		    this._lbBackups.Location = new System.Drawing.Point(251, 9);
		    this._lbBackups.Name = "_lbBackups";
		    this._lbBackups.Size = new System.Drawing.Size(35, 13);
		    this._lbBackups.TabIndex = 3;
		    this._lbBackups.Text = "label1";
		    // 
		    // _btGuardar
		    // 
		    this._btGuardar.Location = new System.Drawing.Point(254, 228);
		    this._btGuardar.Name = "_btGuardar";
		    this._btGuardar.Size = new System.Drawing.Size(75, 23);
		    this._btGuardar.TabIndex = 4;
		    this._btGuardar.Text = "_GUARDAR_";
		    this._btGuardar.UseVisualStyleBackColor = true;
		    // 
		    // _explorer
		    // 
		    this._explorer.Location = new System.Drawing.Point(12, 74);
		    this._explorer.Name = "_explorer";
		    this._explorer.Size = new System.Drawing.Size(217, 226);
		    this._explorer.SoloCarpetas = true;
		    this._explorer.TabIndex = 5;
		    // 
		    // _listaBackups
		    // 
		    this._listaBackups.FormattingEnabled = true;
		    this._listaBackups.Location = new System.Drawing.Point(254, 32);
		    this._listaBackups.Name = "_listaBackups";
		    this._listaBackups.Size = new System.Drawing.Size(227, 186);
		    this._listaBackups.TabIndex = 6;
		    // 
		    // _lbDescripcion
		    // 
		    this._lbDescripcion.Location = new System.Drawing.Point(9, 9);
		    this._lbDescripcion.Name = "_lbDescripcion";
		    this._lbDescripcion.Size = new System.Drawing.Size(220, 62);
		    this._lbDescripcion.TabIndex = 7;
		    this._lbDescripcion.Text = "label1";
		    // 
		    // BackupFrm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.ClientSize = new System.Drawing.Size(494, 312);
		    this.Controls.Add(this._lbDescripcion);
		    this.Controls.Add(this._listaBackups);
		    this.Controls.Add(this._explorer);
		    this.Controls.Add(this._btGuardar);
		    this.Controls.Add(this._lbBackups);
		    this.Controls.Add(this._btCargar);
		    this.Controls.Add(this._btSalir);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "BackupFrm";
		    this.ShowIcon = false;
		    this.ShowInTaskbar = false;
		    this.Text = "BackupFrm";
		    this.ResumeLayout(false);
		    this.PerformLayout();
        }

		private BackupModoFuncionamiento _modo;

		public BackupModoFuncionamiento Modo
		{
			get
			{
				return this._modo;
			}
			set
			{
				// Only a real change reapplies layout and texts, so setting the current mode again
				// does nothing.
				bool flag3 = value != this._modo;
				if (flag3)
				{
					this._modo = value;
					this.OnCambioModo();
				}
			}
		}

		/// <summary>
		/// Events are wired here because the controls exist only after InitializeComponent.
		/// OnCambioModo is called directly because the setter skips unchanged values, so the
		/// starting mode would otherwise never be applied.
		/// </summary>
		private void Init()
		{
			this._btCargar.Click += new System.EventHandler(this._btCargar_Click);
			this._btGuardar.Click += new System.EventHandler(this._btGuardar_Click);
			this._btSalir.Click += new System.EventHandler(this._btSalir_Click);
			// List items are InfoArchivo objects: Texto is shown, and Archivo holds the full file
			// path.
			this._listaBackups.DisplayMember = "Texto";
			this._listaBackups.ValueMember = "Archivo";
			this._listaBackups.SelectedIndexChanged += new System.EventHandler(this._listaBackups_SelectedIndexChanged);
			this._explorer.SoloCarpetas = true;
			this._explorer.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this._explorer_NodeMouseClick);
			this.OnCambioModo();
			this._explorer.SetPathCompletoSeleccionado(Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
			this.RefrescarListaBackups();
		}

		/// <summary>
		/// Copies each top-level file of the data directory into a new, randomly named temp folder
		/// and returns its path. Subfolders are not copied.
		/// </summary>
		private string HacerCopiaTemporalDatos()
		{
			string directorio = ZenteToProvider.GetInstance().Directorio;
			string text = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(text);
			string[] files = Directory.GetFiles(directorio);
			int num = 0;
			for (;;)
			{
				bool flag2 = num >= files.Length;
				if (flag2)
				{
					break;
				}
				string destFileName = Path.Combine(text, Path.GetFileName(files[num]));
				File.Copy(files[num], destFileName);
				num++;
			}
			return text;
		}

		/// <summary>
		/// Rolls back a failed load: clears whatever is now in the data directory, moves every
		/// snapshot file back and then deletes the temp folder.
		/// </summary>
		private void RestaurarCopiaTemporalDatos(string dirTemp)
		{
			string directorio = ZenteToProvider.GetInstance().Directorio;
			string[] files = Directory.GetFiles(directorio);
			for (int i = 0; i < files.Length; i++)
			{
				File.Delete(files[i]);
			}
			string[] files2 = Directory.GetFiles(dirTemp);
			int num2 = 0;
			for (;;)
			{
				bool flag2 = num2 >= files2.Length;
				if (flag2)
				{
					break;
				}
				string destFileName = Path.Combine(directorio, Path.GetFileName(files2[num2]));
				File.Move(files2[num2], destFileName);
				num2++;
			}
			Directory.Delete(dirTemp, true);
		}

		private void DescartarCopiaTemporalDatos(string dirTemp)
		{
			Directory.Delete(dirTemp, true);
		}

		private void OnDirectorioSeleccionado()
		{
			this.RefrescarListaBackups();
		}

		private void OnListaBackupsSeleccionCambiada()
		{
			// Any selection change enables loading. Cargar still checks for a null selection
			// itself.
			this._btCargar.Enabled = true;
		}

		private void Cargar()
		{
			// Collecting and waiting for finalizers releases file handles held by objects that are
			// waiting to be finalized, before the data files are copied, deleted or moved.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		    bool flag = this._listaBackups.SelectedItem != null;
			if (flag)
			{
				string directorio = ZenteToProvider.GetInstance().Directorio;
				AppResourceManager appResourceManager = new AppResourceManager();
				InfoArchivo infoArchivo = (InfoArchivo)this._listaBackups.SelectedItem;
				DialogResult dialogResult = MessageBox.Show(appResourceManager.GetString("backupfrm.messagebox.guardarAntesCargar.text"), this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				bool result;
				// result is false only for Cancel. Yes saves first and stops if the save dialog is
				// dismissed or packing fails. No goes on without saving.
				result = (dialogResult != DialogResult.Cancel);
				bool flag2 = dialogResult == DialogResult.Yes;
				if (flag2)
				{
				    if (!this.Guardar())
				    {
				        return;
				    }
				}
                else
				{
				    bool flag3 = dialogResult == DialogResult.Cancel;
				    if (flag3)
				    {
				        return;
				    }
				}
				bool flag4 = result;
				if (flag4)
				{
					// The snapshot must exist before anything is deleted, because it is the only
					// way back if the restore fails.
					string dirTemp = this.HacerCopiaTemporalDatos();
					GC.Collect();
					GC.WaitForPendingFinalizers();
					GC.Collect();
                    int num = 0;
					// num becomes 1 only when every file was deleted. If a deletion throws
					// partway, num stays 0 and the snapshot is moved back over the remaining
					// files.
					try
					{
						string[] files = Directory.GetFiles(directorio);
						int num2 = 0;
						for (;;)
						{
							bool flag5 = num2 >= files.Length;
							if (flag5)
							{
								break;
							}
							File.Delete(files[num2]);
							num2++;
						}
						num = 1;
					}
					catch (Exception)
					{
						num = 0;
					}
					bool flag6 = num != 0;
					if (flag6)
					{
						// The backup is unpacked into the now-empty data directory, and a failure
						// there also triggers the rollback.
						bool flag7 = !BackupHelper.Unpack(infoArchivo.Archivo, directorio);
						if (flag7)
						{
							GC.Collect();
							GC.WaitForPendingFinalizers();
							GC.Collect();
                            this.RestaurarCopiaTemporalDatos(dirTemp);
							MessageBox.Show(appResourceManager.GetString("backupfrm.messagebox.errorUnpack.text"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
						else
						{
							GC.Collect();
							GC.WaitForPendingFinalizers();
							GC.Collect();
                            this.DescartarCopiaTemporalDatos(dirTemp);
							// The OK set here is replaced in each of the three modes checked
							// below. Normal flags the application to restart and returns Yes,
							// while SoloCargar and SoloGuardar return No.
							base.DialogResult = DialogResult.OK;
						    bool flag8 = this._modo == BackupModoFuncionamiento.Normal;
							if (flag8)
							{
								Utiles.InitAppRestartMode();
								base.DialogResult = DialogResult.Yes;
								base.Close();
							}
							bool flag9 = this._modo == BackupModoFuncionamiento.SoloCargar;
							if (flag9)
							{
								base.DialogResult = DialogResult.No;
								base.Close();
							}
							bool flag10 = this._modo == BackupModoFuncionamiento.SoloGuardar;
							if (flag10)
							{
								base.DialogResult = DialogResult.No;
								base.Close();
							}
						}
					}
					else
					{
						GC.Collect();
						GC.WaitForPendingFinalizers();
						GC.Collect();
                        this.RestaurarCopiaTemporalDatos(dirTemp);
					}
				}
			}
        }

		/// <summary>
		/// Returns true only when the user confirmed the save dialog and packing succeeded. Cargar
		/// aborts the restore otherwise.
		/// </summary>
		private bool Guardar()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			AppResourceManager appResourceManager = new AppResourceManager();
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			string directorio = ZenteToProvider.GetInstance().Directorio;
			saveFileDialog.DefaultExt = "xai";
			saveFileDialog.AddExtension = true;
			saveFileDialog.Filter = appResourceManager.GetString("backupFrm.SaveFileDialog.extensionXai") + "|*.xai";
			// The save dialog opens in the folder selected in the tree, if there is one.
			bool flag = this._explorer.DirectorioSeleccionado != null;
			if (flag)
			{
				saveFileDialog.InitialDirectory = this._explorer.DirectorioSeleccionado.GetPathCompleto();
			}
			bool flag2 = saveFileDialog.ShowDialog(this) == DialogResult.OK;
			bool flag3;
			if (flag2)
			{
				bool flag4 = !BackupHelper.Pack(saveFileDialog.FileName, directorio);
				if (flag4)
				{
					MessageBox.Show(appResourceManager.GetString("backupfrm.messagebox.errorPack.text"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					// After a successful pack, the list is rebuilt so that a backup saved into the
					// selected folder appears. In SoloGuardar the form is closed first.
					base.DialogResult = DialogResult.OK;
					bool flag5 = this._modo == BackupModoFuncionamiento.SoloGuardar;
					if (flag5)
					{
						base.Close();
					}
					this.OnDirectorioSeleccionado();
				}
				// flag3 is true only when packing succeeded, which is what Cargar relies on before
				// it overwrites data.
				flag3 = !flag4;
			}
			else
			{
				flag3 = false;
			}
			return flag3;
		}

		/// <summary>
		/// Lists the .xai files in the folder that BackupHelper accepts as backups. Each is
		/// labelled with its name and the short form of the date BackupHelper reads from it, for
		/// example copia.xai shows as "copia (&lt;short date&gt;)". A null or empty path leaves the
		/// current list as it is.
		/// </summary>
		private void RefrescarListaBackups(string directorio)
		{
			bool flag = !string.IsNullOrEmpty(directorio);
			if (flag)
			{
				string searchPattern = string.Format("*.{0}", "xai");
				List<InfoArchivo> list = new List<InfoArchivo>();
				string[] files = Directory.GetFiles(directorio, searchPattern);
				for (int i = 0; i < files.Length; i++)
				{
					bool flag2 = BackupHelper.EsCopiaSeguridad(files[i]);
					if (flag2)
					{
						InfoArchivo infoArchivo= new InfoArchivo();
						DateTime fechaIdentificacion = BackupHelper.GetFechaIdentificacion(files[i]);
						infoArchivo.Fecha = fechaIdentificacion;
						infoArchivo.Texto = string.Format("{0} ({1})", Path.GetFileNameWithoutExtension(files[i]), fechaIdentificacion.ToShortDateString());
						infoArchivo.Archivo = files[i];
						list.Add(infoArchivo);
					}
				}
				this._listaBackups.DataSource = list;
			}
		}

		private void RefrescarListaBackups()
		{
			bool flag = this._explorer.DirectorioSeleccionado != null;
			if (flag)
			{
				string directorio = this._explorer.DirectorioSeleccionado.GetPathCompleto();
				this.RefrescarListaBackups(directorio);
			}
			else
			{
				// With no folder selected, binding an empty array clears the list.
				this._listaBackups.DataSource = new InfoArchivo[0];
			}
		}

		/// <summary>
		/// Normal shows both buttons. SoloCargar hides saving. SoloGuardar hides loading and
		/// disables the list. Texts are reloaded afterwards because the title depends on the mode.
		/// </summary>
		private void OnCambioModo()
		{
			BackupModoFuncionamiento modo = this._modo;
			BackupModoFuncionamiento backupModoFuncionamiento = modo;
			if (backupModoFuncionamiento != BackupModoFuncionamiento.Normal)
			{
				if (backupModoFuncionamiento != BackupModoFuncionamiento.SoloCargar)
				{
					if (backupModoFuncionamiento == BackupModoFuncionamiento.SoloGuardar)
					{
						this._btCargar.Visible = false;
						this._btGuardar.Visible = true;
						this._listaBackups.Enabled = false;
					}
				}
				else
				{
					this._btCargar.Visible = true;
					this._btGuardar.Visible = false;
					this._listaBackups.Enabled = true;
				}
			}
			else
			{
				this._btCargar.Visible = true;
				this._btGuardar.Visible = true;
				this._listaBackups.Enabled = true;
			}
			this.CargarIdiomaActual();
		}

		/// <summary>
		/// Title and labels are read under the backupFrm prefix, and button captions under common.
		/// Each BeginPrefix is closed by EndPrefix before the next one opens.
		/// </summary>
		public virtual void CargarIdiomaActual()
		{
			AppResourceManager appResourceManager = new AppResourceManager();
			appResourceManager.BeginPrefix("backupFrm");
			BackupModoFuncionamiento modo = this._modo;
			BackupModoFuncionamiento backupModoFuncionamiento = modo;
			if (backupModoFuncionamiento != BackupModoFuncionamiento.Normal)
			{
				if (backupModoFuncionamiento != BackupModoFuncionamiento.SoloCargar)
				{
					if (backupModoFuncionamiento == BackupModoFuncionamiento.SoloGuardar)
					{
						this.Text = appResourceManager.GetString("modo.SoloGuardar.text");
					}
				}
				else
				{
					this.Text = appResourceManager.GetString("modo.soloCargar.text");
				}
			}
			else
			{
				this.Text = appResourceManager.GetString("modo.normal.text");
			}
			this._lbBackups.Text = appResourceManager.GetString("_lbBackups.text");
			this._lbDescripcion.Text = appResourceManager.GetString("_lbDescripcion.text");
			appResourceManager.EndPrefix();
			appResourceManager.BeginPrefix("common");
			this._btSalir.Text = appResourceManager.GetString("salir");
			this._btCargar.Text = appResourceManager.GetString("cargar");
			this._btGuardar.Text = appResourceManager.GetString("guardar");
			appResourceManager.EndPrefix();
		}

		public void _btCargar_Click(object sender, EventArgs e)
		{
			this.Cargar();
		}

		public void _btGuardar_Click(object sender, EventArgs e)
		{
			this.Guardar();
		}

		public void _btSalir_Click(object sender, EventArgs e)
		{
			// Exit reports Cancel to the caller.
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		public void _listaBackups_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnListaBackupsSeleccionCambiada();
		}

		/// <summary>
		/// A node click rebuilds the backup list from the folder currently selected in the tree.
		/// </summary>
		public void _explorer_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.OnDirectorioSeleccionado();
		}

		/// <summary>
		/// One list entry: the backup's date, the display text and the full path of the .xai file.
		/// </summary>
		private class InfoArchivo
		{
			public DateTime Fecha { get; set; }

		    public string Texto { get; set; }

		    public string Archivo { get; set; }
		}
	}
}
