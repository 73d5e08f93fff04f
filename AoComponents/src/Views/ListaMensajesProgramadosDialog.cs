/*
 * Shows a list of scheduled messages and lets the user create, edit, delete and inspect them, and
 * switch the message service on or off. The list, the details box and the device list are all view
 * state; every action (create, edit, delete, describe, enable) is handed to the controller. The
 * controller fills the view through CargarArchivosUsados and CargarMensajes. CargarMensajes
 * rebuilds the list and then colours items with problems. Selecting a row updates
 * MensajeSeleccionado, which refills the details box and the device list and drives the bindings
 * set up in Init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Model.Messages;
using AoComponents.UI;
using DorteVik;
using TelveRel;
using TelveRel.Bindings;

namespace AoComponents.Views {
  public class ListaMensajesProgramadosDialog : DialogBase, IListaMensajesProgramadosView {
    /// <summary>
    /// Starts empty, so until CargarArchivosUsados runs, FiltrarMensajesSinArchivo finds no file
    /// for any message and every item is marked as lacking one.
    /// </summary>
    private ArchivoAudio[]     _archivosUsandos = new ArchivoAudio[0];
    private List<ListViewItem> _itemsSinDispositivos;
    private bool               _ocupado;
    private ListViewColumnSorter _ordenadorColumnas;
    private MensajeProgramado _mensajeSeleccionado;
    /// <summary>
    /// Yields null when the inner controller does not implement
    /// IListaMensajesProgramadosController.
    /// </summary>
    public new IListaMensajesProgramadosController Controller => base.InnerController as IListaMensajesProgramadosController;

    public ListaMensajesProgramadosDialog() {
      InitializeComponent();

      Init();
    }

    /// <summary>
    /// Counts the rows currently in the list, not the messages last passed to CargarMensajes.
    /// </summary>
    public bool HayMensajesProgramados => this._listaMensajes.Items.Count > 0;

    public MensajeProgramado MensajeSeleccionado {
      get => this._mensajeSeleccionado;
      // Goes through SetProperty under the property's own name, which is the name the bindings in
      // Init refer to.
      set => this.SetProperty(ref this._mensajeSeleccionado, value, nameof(this.MensajeSeleccionado), this.OnMensajeSeleccionadoChanged);
    }

    public bool Ocupado {
      get => this._ocupado;
      set {
        this._ocupado = value;
        this.OnOcupadoChanged();
      }
    }

    /// <summary>
    /// Setting this changes the checkbox and so raises CheckedChanged, which runs
    /// _chkHabilitado_CheckedChanged and its call to the controller.
    /// </summary>
    public bool ServicioHabilitado
    {
      get { return this._chkHabilitado.Checked; }
      set { this._chkHabilitado.Checked = value; }
    }

    public bool SoportaHabilitarServicio
    {
      get { return this._chkHabilitado.Visible; }
      set { this._chkHabilitado.Visible = value; }
    }

    /// <summary>
    /// Takes a snapshot of the files. Items already in the list are only re-marked on the next
    /// CargarMensajes, so call this first.
    /// </summary>
    public void CargarArchivosUsados(IEnumerable<ArchivoAudio> archivos) => this._archivosUsandos = archivos.ToArray();

    /// <summary>
    /// Rebuilds the whole list inside BeginUpdate/EndUpdate so it repaints once. It then clears the
    /// selection, which empties the details box and the device list, and colours problem items
    /// last, after every row exists.
    /// </summary>
    public void CargarMensajes(IEnumerable<MensajeProgramado> mensajes) {
      this._listaMensajes.BeginUpdate();
      this._listaMensajes.Items.Clear();
      this._itemsSinDispositivos.Clear();

      foreach (var m in mensajes)
        InsertarItemMensaje(m);

      this._listaMensajes.EndUpdate();

      this.MensajeSeleccionado = null;

      this.OnCambioListaMensajes();
    }

    protected new void FormClosing(FormClosingEventArgs e) {
      base.OnFormClosing(e);
      this._chkHabilitado.DataBindings.Clear();
    }

    private void _btBorrar_Click(object sender, EventArgs e) {
      // With nothing selected the array is empty and AsyncBorrarMensajes returns without asking.
      var borrables = this._listaMensajes.SelectedItems.Cast<ListViewItem>().Select(it => it.Tag as MensajeProgramado).ToArray();
      this.AsyncBorrarMensajes(borrables);
    }

    private void _btEditar_Click(object sender, EventArgs e) {
      // Edits only when exactly one row is selected; with several selected the button does
      // nothing.
      if (this._listaMensajes.SelectedItems.Count == 1) {
        var mensaje = (MensajeProgramado) this._listaMensajes.SelectedItems[0].Tag;
        this.EditarMensaje(mensaje);
      }
    }

    /// <summary>
    /// onclick en boton nuevo
    /// </summary>
    private void _btNuevo_Click(object sender, EventArgs e) {
      this.NuevoMensaje();
    }

    private void _chkHabilitado_CheckedChanged(object sender, EventArgs e) {
      // Only switching off while messages are listed needs confirmation; switching on, or off with
      // an empty list, goes straight to the controller.
      if (!_chkHabilitado.Checked && HayMensajesProgramados)
      {
        var result = MessageBox.Show(GetString("userdialog_parar_servicio_mensajes_text"), GetString("userdialog_parar_servicio_mensajes_title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

        if (result == DialogResult.Cancel)
        {
          // The handler is detached while the box is re-checked. Otherwise the restored true state
          // would re-enter this method, skip the prompt and call HabitarServicio(true).
          this._chkHabilitado.CheckedChanged -= _chkHabilitado_CheckedChanged;
          this._chkHabilitado.Checked = true;
          this._chkHabilitado.CheckedChanged += _chkHabilitado_CheckedChanged;
          return;
        }
      }

      this.Controller.HabitarServicio(_chkHabilitado.Checked);
    }

    private void _listaMensajes_DoubleClick(object sender, EventArgs e) {
      if (MensajeSeleccionado != null)
        this.EditarMensaje(this.MensajeSeleccionado);
    }

    private void _listaMensajes_SelectedIndexChanged(object sender, EventArgs e) {
      var item = this._listaMensajes.SelectedItems.Cast<ListViewItem>().FirstOrDefault();

      // With no selection, or a Tag that is not a MensajeProgramado, this becomes null.
      this.MensajeSeleccionado = item?.Tag as MensajeProgramado;

      OnMensajeSeleccionadoChanged();
    }

    /// <summary>
    /// pide confirmación al usuario y solicita al controlador el borrado de los mensajes
    /// </summary>
    private void AsyncBorrarMensajes(MensajeProgramado[] mensajesBorrables) {
      if (mensajesBorrables.Length == 0) return;

      var textoMensaje = "";

      // One message is named in the prompt; several get a generic text. Answering No leaves the
      // controller untouched.
      if (mensajesBorrables.Length == 1) {
        var mensaje = mensajesBorrables.First();
        textoMensaje = this.GetString("ListaMensajesLannetor.MessageBox.BorrarMensaje.text", mensaje.Nombre);
      } else if (mensajesBorrables.Length > 1) {
        textoMensaje = this.GetString("ListaMensajesLannetor.MessageBox.BorrarVariosMensajes.text");
      }

      if (MessageBox.Show(textoMensaje, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        return;

      // Only the IDs are passed to the controller.
      Controller.BorrarMensajes(mensajesBorrables.Select(m => m.ID));
    }

    private void CargarCuadroInformacion(MensajeProgramado mensaje) {
      if (mensaje == null) {
        this._txInfoMensaje.Text = "";
        return;
      }

      this._txInfoMensaje.Text = this.Controller.DescribirMensaje(mensaje);
    }

    private void CargarDispositivosAsociados(MensajeProgramado mensaje) {
      // A null message leaves the device list empty. The names are added as items, not as a
      // DataSource, which a sorted list refuses; they are sorted because Sorted is set in Init.
      this._listaDispositivos.Items.Clear();
      if (mensaje != null)
        this._listaDispositivos.Items.AddRange(mensaje.Dispositivos.Select(d => d.Name).ToArray());
    }

    private void CargarIdiomaActual() {
      SuspendLayout();

      this.Text = this.GetString("ListamensajesLannetor.text");
      this._lbInfoMensaje.Text = this.GetString("ListamensajesLannetor._lbInfoMensaje.Text");
      this._colInicio.Text = this.GetString("ListamensajesLannetor._listaMensajes.columnaInicio.Text");
      this._colMensaje.Text = this.GetString("ListamensajesLannetor._listaMensajes.columnaMensaje.Text");
      this._colFin.Text = this.GetString("ListamensajesLannetor._listaMensajes.columnaFin.text");
      this._colCiclo.Text = this.GetString("ListamensajesLannetor._listaMensajes.columnaCiclo.text");
      this._chkHabilitado.Text = this.GetString("ListamensajesLannetor._chkHabilitado.text");

      // botones
      {
        this._btBorrar.Text = this.GetString("common.borrar");
        this._btEditar.Text = this.GetString("common.editar");
        this._btNuevo.Text = this.GetString("common.nuevo");
      }

      ResumeLayout();
    }

    private void EditarMensaje(MensajeProgramado editado) {
      this.Controller.EditarMensaje(editado);
    }

    /// <summary>
    /// Keeps date-limited messages whose range excludes today. Days are compared by Date, so time
    /// of day is ignored: a message ending today stays in range, while one starting tomorrow or
    /// ending yesterday is returned.
    /// </summary>
    private IEnumerable<MensajeProgramado> FiltrarMensajesFueraDeFechas(IEnumerable<MensajeProgramado> mensajes) {
      var now = DateTime.Now;

      return
          mensajes.Where(m => m.EsLimitadoEnFechas)
                  .Where(m => m.FechaInicio.Date > now.Date || m.FechaFin.Date < now.Date );
    }

    private IEnumerable<MensajeProgramado> FiltrarMensajesSinArchivo(IEnumerable<MensajeProgramado> mensajes) {
      // Matches a message's Audio against the Id of each known file; no match means no file.
      return mensajes.Where(m =>!_archivosUsandos.Any(a => a.Id == m.Audio));
    }

    /// <summary>
    /// Matches list items to messages by ID, not by reference. The mensajes sequence is enumerated
    /// again for every item.
    /// </summary>
    private IEnumerable<ListViewItem> GetItemsDeMensajes(IEnumerable<MensajeProgramado> mensajes) {
      return _listaMensajes.Items
                           .Cast<ListViewItem>()
                           .Select(it => new { it, mensaje = it.Tag as MensajeProgramado })
                           .Where(a => mensajes.Any(m => m.ID == a.mensaje.ID))
                           .Select(a => a.it);
    }

    /// <summary>
    /// Runs after InitializeComponent because it wires events and bindings onto controls created
    /// there. The Editar and Borrar buttons, the details panel and the device list are bound to
    /// MensajeSeleccionado.
    /// </summary>
    private void Init() {
      this._itemsSinDispositivos = new List<ListViewItem>();

      this._btEditar.Click += _btEditar_Click;
      this._btNuevo.Click += _btNuevo_Click;
      this._btBorrar.Click += _btBorrar_Click;

      // Assigning the sorter makes the list keep its rows ordered by it as items are added.
      this._ordenadorColumnas = new ListViewColumnSorter(this._listaMensajes);
      this._listaMensajes.ListViewItemSorter = this._ordenadorColumnas;
      this._listaMensajes.SelectedIndexChanged += _listaMensajes_SelectedIndexChanged;
      this._listaMensajes.DoubleClick += _listaMensajes_DoubleClick;

      this._listaDispositivos.Sorted = true;

      this._btEditar.AddBinding(nameof(this.Enabled), this, nameof(MensajeSeleccionado)).FormatAsNotNull();
      this._btBorrar.AddBinding(nameof(this.Enabled), this, nameof(MensajeSeleccionado)).FormatAsNotNull();

      this._flowpanelDetalles.AddBinding(nameof(this.Visible), this, nameof(MensajeSeleccionado)).FormatAsNotNull();
      this._listaDispositivos.AddBinding(nameof(this.Visible), this, nameof(MensajeSeleccionado)).FormatAsNotNull();

      this.CargarIdiomaActual();
    }

    private void InsertarItemMensaje(MensajeProgramado mensaje) {
      // Column order is name, start, end of period, interval. Non-cyclic messages fill only the
      // first two cells, so the last two columns stay blank.
      var item = new ListViewItem(mensaje.Nombre);
      item.Tag = mensaje;
      item.SubItems.Add(mensaje.Inicio.ToString("c"));

      if (mensaje.EsCiclo)
      {
        item.SubItems.Add(mensaje.FinPeriodo.ToString("c"));
        item.SubItems.Add(mensaje.IntervaloPeriodo.ToString("c"));
      }

      // Items with no devices get a reddish background here. The marking passes in
      // MarcarMensajesConError run later and can overwrite that colour.
      if (mensaje.Dispositivos.Length == 0) {
        this._itemsSinDispositivos.Add(item);
        item.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
      }

      this._listaMensajes.Items.Add(item);
    }

    private void MarcarItemsFueraFecha(IEnumerable<MensajeProgramado> mensajes) {
      foreach (var it in GetItemsDeMensajes(mensajes))
        it.BackColor = DalvaRel.FondoGrisClaro;
    }

    private void MarcarItemsSinArchivos(IEnumerable<MensajeProgramado> mensajes) {
      foreach (var it in GetItemsDeMensajes(mensajes)) {
        it.BackColor = DalvaRel.RojoClaro;
        it.ForeColor = System.Drawing.Color.White;
      }
    }

    /// <summary>
    /// resalta los colores de todos los mensajes que tienen alguna incidencia
    /// </summary>
    private void MarcarMensajesConError() {
      // The projection is lazy, so each filter reads the list items again.
      var mensajes = this._listaMensajes.Items
                                        .Cast<ListViewItem>()
                                        .Select(item => item.Tag as MensajeProgramado);

      MarcarItemsSinArchivos(FiltrarMensajesSinArchivo(mensajes));
      MarcarItemsFueraFecha(FiltrarMensajesFueraDeFechas(mensajes));
    }

    private void NuevoMensaje() {
      this.Controller.CrearNuevoMensaje();
    }

    private void OnCambioListaMensajes() {
      this.MarcarMensajesConError();
    }

    private void OnMensajeSeleccionadoChanged() {
      this.CargarDispositivosAsociados(this.MensajeSeleccionado);
      this.CargarCuadroInformacion(this.MensajeSeleccionado);
    }

    /// <summary>
    /// Only the message list and the action buttons are disabled while busy; the checkbox and the
    /// details panel stay usable.
    /// </summary>
    private void OnOcupadoChanged() {
      this._listaMensajes.Enabled = !this._ocupado;
      this._flowpanelAcciones.Enabled = !this._ocupado;

      this.UseWaitCursor = this._ocupado;
    }

    protected override void OnInnerControllerChanged()
    {
      base.OnInnerControllerChanged();

      // Only when device info exists with a non-empty colour does the dialog get a 16×16 icon in
      // that colour with a 2-pixel black frame and a title naming the device. Otherwise the title
      // from CargarIdiomaActual stays.
      if (this.Controller.DeviceInfo != null && this.Controller.DeviceInfo.ColorDescriptor != Evbeto.AIP.ButtonColor.Empty)
      {
        this.Icon = GraphicsHelpers.CreateSolidImageWithFrame(16, 16, this.Controller.DeviceInfo.ColorDescriptor.AsWinformsColor(), 2, System.Drawing.Color.Black).ToIcon();
        this.Text = GetString("ListamensajesLannetor_remote_x.text", Controller.DeviceInfo.Name);
        this.ShowIcon = true;
      }
    }
    /// <summary>
    /// Disposes the designer container holding the tooltip before the base form disposes its
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this._listaMensajes = new System.Windows.Forms.ListView();
      this._colMensaje = new System.Windows.Forms.ColumnHeader();
      this._colInicio = new System.Windows.Forms.ColumnHeader();
      this._colFin = new System.Windows.Forms.ColumnHeader();
      this._colCiclo = new System.Windows.Forms.ColumnHeader();
      this._btBorrar = new System.Windows.Forms.Button();
      this._btEditar = new System.Windows.Forms.Button();
      this._btNuevo = new System.Windows.Forms.Button();
      this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
      this._chkHabilitado = new System.Windows.Forms.CheckBox();
      this._lbInfoMensaje = new System.Windows.Forms.Label();
      this._txInfoMensaje = new System.Windows.Forms.TextBox();
      this._listaDispositivos = new System.Windows.Forms.ListBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this._flowpanelDetalles = new System.Windows.Forms.FlowLayoutPanel();
      this._flowpanelAcciones = new System.Windows.Forms.FlowLayoutPanel();
      this.tableLayoutPanel1.SuspendLayout();
      this._flowpanelDetalles.SuspendLayout();
      this._flowpanelAcciones.SuspendLayout();
      this.SuspendLayout();
      // 
      // _listaMensajes
      // 
      this._listaMensajes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this._listaMensajes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colMensaje,
            this._colInicio,
            this._colFin,
            this._colCiclo});
      this._listaMensajes.FullRowSelect = true;
      this._listaMensajes.HideSelection = false;
      this._listaMensajes.Location = new System.Drawing.Point(3, 26);
      this._listaMensajes.Name = "_listaMensajes";
      this._listaMensajes.ShowItemToolTips = true;
      this._listaMensajes.Size = new System.Drawing.Size(435, 198);
      this._listaMensajes.TabIndex = 22;
      this._listaMensajes.UseCompatibleStateImageBehavior = false;
      this._listaMensajes.View = System.Windows.Forms.View.Details;
      // 
      // _colMensaje
      // 
      this._colMensaje.Text = "Mensaje";
      this._colMensaje.Width = 139;
      // 
      // _colInicio
      // 
      this._colInicio.Text = "Inicio";
      this._colInicio.Width = 89;
      // 
      // _colFin
      // 
      this._colFin.Width = 81;
      // 
      // _colCiclo
      // 
      this._colCiclo.Width = 83;
      // 
      // _btBorrar
      // 
      this._btBorrar.Location = new System.Drawing.Point(84, 3);
      this._btBorrar.Name = "_btBorrar";
      this._btBorrar.Size = new System.Drawing.Size(75, 23);
      this._btBorrar.TabIndex = 21;
      this._btBorrar.Text = "_BORRAR_";
      this._btBorrar.UseVisualStyleBackColor = true;
      // 
      // _btEditar
      // 
      this._btEditar.Location = new System.Drawing.Point(165, 3);
      this._btEditar.Name = "_btEditar";
      this._btEditar.Size = new System.Drawing.Size(75, 23);
      this._btEditar.TabIndex = 20;
      this._btEditar.Text = "_EDITAR_";
      this._btEditar.UseVisualStyleBackColor = true;
      // 
      // _btNuevo
      // 
      this._btNuevo.Location = new System.Drawing.Point(3, 3);
      this._btNuevo.Name = "_btNuevo";
      this._btNuevo.Size = new System.Drawing.Size(75, 23);
      this._btNuevo.TabIndex = 19;
      this._btNuevo.Text = "_NUEVO_";
      this._btNuevo.UseVisualStyleBackColor = true;
      // 
      // _chkHabilitado
      // 
      this._chkHabilitado.AutoSize = true;
      this._chkHabilitado.Location = new System.Drawing.Point(3, 3);
      this._chkHabilitado.Name = "_chkHabilitado";
      this._chkHabilitado.Size = new System.Drawing.Size(155, 17);
      this._chkHabilitado.TabIndex = 27;
      this._chkHabilitado.Text = "_SERVICIO HABILITADO_";
      this._chkHabilitado.UseVisualStyleBackColor = true;
      this._chkHabilitado.CheckedChanged += new System.EventHandler(this._chkHabilitado_CheckedChanged);
      // 
      // _lbInfoMensaje
      // 
      this._lbInfoMensaje.AutoSize = true;
      this._lbInfoMensaje.Location = new System.Drawing.Point(3, 0);
      this._lbInfoMensaje.Name = "_lbInfoMensaje";
      this._lbInfoMensaje.Size = new System.Drawing.Size(100, 13);
      this._lbInfoMensaje.TabIndex = 26;
      this._lbInfoMensaje.Text = "_INFO_MENSAJE_";
      // 
      // _txInfoMensaje
      // 
      this._txInfoMensaje.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._txInfoMensaje.BackColor = System.Drawing.SystemColors.Info;
      this._txInfoMensaje.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._txInfoMensaje.Location = new System.Drawing.Point(3, 16);
      this._txInfoMensaje.Multiline = true;
      this._txInfoMensaje.Name = "_txInfoMensaje";
      this._txInfoMensaje.ReadOnly = true;
      this._txInfoMensaje.Size = new System.Drawing.Size(432, 70);
      this._txInfoMensaje.TabIndex = 25;
      // 
      // _listaDispositivos
      // 
      this._listaDispositivos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this._listaDispositivos.FormattingEnabled = true;
      this._listaDispositivos.Location = new System.Drawing.Point(444, 26);
      this._listaDispositivos.Name = "_listaDispositivos";
      this.tableLayoutPanel1.SetRowSpan(this._listaDispositivos, 4);
      this._listaDispositivos.Size = new System.Drawing.Size(180, 342);
      this._listaDispositivos.TabIndex = 23;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this._flowpanelDetalles, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this._flowpanelAcciones, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this._chkHabilitado, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this._listaMensajes, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this._listaDispositivos, 1, 1);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 4;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(627, 373);
      this.tableLayoutPanel1.TabIndex = 28;
      // 
      // _flowpanelDetalles
      // 
      this._flowpanelDetalles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this._flowpanelDetalles.Controls.Add(this._lbInfoMensaje);
      this._flowpanelDetalles.Controls.Add(this._txInfoMensaje);
      this._flowpanelDetalles.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this._flowpanelDetalles.Location = new System.Drawing.Point(3, 269);
      this._flowpanelDetalles.Name = "_flowpanelDetalles";
      this._flowpanelDetalles.Size = new System.Drawing.Size(435, 93);
      this._flowpanelDetalles.TabIndex = 29;
      // 
      // _flowpanelAcciones
      // 
      this._flowpanelAcciones.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._flowpanelAcciones.Controls.Add(this._btNuevo);
      this._flowpanelAcciones.Controls.Add(this._btBorrar);
      this._flowpanelAcciones.Controls.Add(this._btEditar);
      this._flowpanelAcciones.Location = new System.Drawing.Point(3, 230);
      this._flowpanelAcciones.Name = "_flowpanelAcciones";
      this._flowpanelAcciones.Size = new System.Drawing.Size(435, 33);
      this._flowpanelAcciones.TabIndex = 29;
      // 
      // ListaMensajesProgramadosDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(651, 397);
      this.Controls.Add(this.tableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ListaMensajesProgramadosDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "ListaMensajesProgramadosDialog";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this._flowpanelDetalles.ResumeLayout(false);
      this._flowpanelDetalles.PerformLayout();
      this._flowpanelAcciones.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Designer-created controls. tableLayoutPanel1 places the checkbox, message list, action
    /// buttons and details panel in column 0, and the device list in column 1 spanning four rows.
    /// </summary>
    private IContainer components;
    private ListView      _listaMensajes;
    private ColumnHeader  _colMensaje;
    private ColumnHeader  _colInicio;
    private ColumnHeader  _colFin;
    private ColumnHeader  _colCiclo;
    private Button        _btBorrar;
    private Button        _btEditar;
    private Button        _btNuevo;
    private ToolTip       m_toolTip;
    private CheckBox      _chkHabilitado;
    private Label         _lbInfoMensaje;
    private TextBox       _txInfoMensaje;
    private ListBox       _listaDispositivos;
    private TableLayoutPanel tableLayoutPanel1;
    private FlowLayoutPanel _flowpanelDetalles;
    private FlowLayoutPanel _flowpanelAcciones;
  }
}
