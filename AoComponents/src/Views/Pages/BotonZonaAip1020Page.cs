/*
 * A WinForms page that lists the devices assigned to one zone, showing each device by name in a
 * list box. The user can either replace the devices through a destination-device editor dialog or
 * clear them all after a yes/no prompt. Both changes go to the controller through
 * CambiarDispositivos. The controller pushes state back through ListarDispositivos and
 * TituloDeZona. The last pushed list is kept so the editor can open with those devices
 * preselected. Attaching a different controller clears the previous controller's View.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers;
using TelveRel;
using TelveRel.Winforms;
using AoComponents.Model;

namespace AoComponents.Views.Pages
{
    public class BotonZonaAip1020Page : UserControlBase, IBotonZonaAip1020View
    {
        private IBotonZonaAip1020Controller _controller;
        /// <summary>
        /// Resolved from the IoC container when the page is constructed, so IDialogNavigator must
        /// already be registered at that point.
        /// </summary>
        private readonly IDialogNavigator _dialogNavigator = IocContainer.Current.Resolve<IDialogNavigator>();
        /// <summary>
        /// Snapshot from the last ListarDispositivos call. It is null until that first call, so the
        /// editor gets null preselection if Add is clicked earlier.
        /// </summary>
        private Dispositivo[] _dispositivosActuales;

        public BotonZonaAip1020Page()
        {
            InitializeComponent();
            // Items added later through Items.AddRange display their Name property.
            _listaDispositivos.ValueMember = nameof(Dispositivo.MAC);
            _listaDispositivos.DisplayMember = nameof(Dispositivo.Name);
        }

        /// <summary>
        /// Only drops the reference. Unlike SetController, it does not clear the controller's View.
        /// </summary>
        public void DisposeController() => _controller = null;

        public void ListarDispositivos(IEnumerable<Dispositivo> dispositivos)
        {
            // ToArray fixes the sequence once, so the list, the editor preselection and the
            // Enabled check all see the same items even if the source is lazy.
            _dispositivosActuales = dispositivos.ToArray();
            _listaDispositivos.Items.Clear();
            _listaDispositivos.Items.AddRange(_dispositivosActuales);
            // Clear-all is enabled only when at least one device is listed. For example, 0 devices
            // leaves it disabled and 2 devices enables it.
            _btLimpiar.Enabled = (_dispositivosActuales.Length != 0);
        }

        public void SetController(object controlador)
        {
            // This is a reference comparison. Passing the already attached controller again keeps
            // its View intact.
            if (_controller != null && controlador != (object)_controller)
                _controller.View = null; //el antiguo ya no es vista.
            // The cast throws InvalidCastException for any other controller type. Null passes
            // through.
            _controller = (IBotonZonaAip1020Controller)controlador;
        }

        public void TituloDeZona(string titulo) => _gboxTitulo.Text = titulo;

        private void _btAdd_Click(object sender, EventArgs e)
        {
            // The editor is disposed when the using block ends, so its selection must be read
            // inside it.
            using (IEditorDispositivosDestinoView editor = _dialogNavigator.EditorDispositivosDestino())
            {
                editor.SoloConectados = true;
                editor.SoloReproductores = true;
                editor.Seleccionados = _dispositivosActuales;

                if (editor.ShowDialog() == DialogResult.OK)
                {
                    // The list box is not touched here. Only the controller is told about the new
                    // selection.
                    _controller.CambiarDispositivos(editor.Seleccionados);
                }
            }
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            // Replaces the designer placeholder texts with localized strings looked up by resource
            // key.
            _btAdd.Text = GetString("editorzona1020page.btcambiardispositivos.text");
            _btLimpiar.Text= GetString("common.borrar_todo");

        }

        private void _btLimpiar_Click(object sender, EventArgs e)
        {
            string mensaje = GetString("editorzona1020page.msg.borrardispositivos.text");
            string titulo = GetString("editorzona1020page.msg.borrardispositivos.title");
            // Only an explicit No answer aborts; Yes falls through to the clear.
            if (MessageBox.Show(mensaje,titulo,MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk) == DialogResult.No)
            {
                return;
            }
            // An empty array, not null, is what requests removal of every device.
            _controller.CambiarDispositivos(new Model.Dispositivo[0]);
        }

        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ListBox _listaDispositivos;
        private System.Windows.Forms.GroupBox _gboxTitulo;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _btAdd;
        private System.Windows.Forms.Button _btLimpiar;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._listaDispositivos = new System.Windows.Forms.ListBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._btAdd = new System.Windows.Forms.Button();
            this._btLimpiar = new System.Windows.Forms.Button();
            this._gboxTitulo = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._gboxTitulo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._listaDispositivos, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(336, 334);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _listaDispositivos
            // 
            this._listaDispositivos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listaDispositivos.FormattingEnabled = true;
            this._listaDispositivos.Location = new System.Drawing.Point(3, 3);
            this._listaDispositivos.Name = "_listaDispositivos";
            this._listaDispositivos.Size = new System.Drawing.Size(330, 298);
            this._listaDispositivos.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._btAdd);
            this.flowLayoutPanel1.Controls.Add(this._btLimpiar);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 304);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(336, 30);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // _btAdd
            // 
            this._btAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btAdd.AutoSize = true;
            this._btAdd.Location = new System.Drawing.Point(233, 3);
            this._btAdd.Name = "_btAdd";
            this._btAdd.Size = new System.Drawing.Size(100, 23);
            this._btAdd.TabIndex = 3;
            this._btAdd.Text = "_cambiar_";
            this._btAdd.UseVisualStyleBackColor = true;
            this._btAdd.Click += new System.EventHandler(this._btAdd_Click);
            // 
            // _btLimpiar
            // 
            this._btLimpiar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._btLimpiar.AutoSize = true;
            this._btLimpiar.Location = new System.Drawing.Point(127, 3);
            this._btLimpiar.Name = "_btLimpiar";
            this._btLimpiar.Size = new System.Drawing.Size(100, 23);
            this._btLimpiar.TabIndex = 4;
            this._btLimpiar.Text = "LIMPIAR";
            this._btLimpiar.UseVisualStyleBackColor = true;
            this._btLimpiar.Click += new System.EventHandler(this._btLimpiar_Click);
            // 
            // _gboxTitulo
            // 
            this._gboxTitulo.Controls.Add(this.tableLayoutPanel1);
            this._gboxTitulo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gboxTitulo.Location = new System.Drawing.Point(0, 0);
            this._gboxTitulo.Name = "_gboxTitulo";
            this._gboxTitulo.Padding = new System.Windows.Forms.Padding(5);
            this._gboxTitulo.Size = new System.Drawing.Size(346, 357);
            this._gboxTitulo.TabIndex = 1;
            this._gboxTitulo.TabStop = false;
            this._gboxTitulo.Text = "groupBox1";
            // 
            // BotonZonaAip1020Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gboxTitulo);
            this.Name = "BotonZonaAip1020Page";
            this.Size = new System.Drawing.Size(346, 357);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._gboxTitulo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion


    }
}
