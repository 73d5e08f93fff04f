/*
 * Shows SIP extensions and extension groups in grids and lets the user add or delete them, and add
 * members to or remove members from a group. Every edit handler asks the user for input or
 * confirmation and then calls the controller taken from InnerController; none of them changes
 * _extensions or _groups directly. The grids change only when the Extensions and Groups setters
 * merge new items into those two BindingList instances, which the constructor binds once.
 * Selecting a group fills the members grid with that group's Extensions and enables or disables
 * the member buttons. InitializeComponent must run before any binding, because it creates every
 * control used here.
 */
using AoComponents.Controllers;
using AoComponents.Helpers;
using AoComponents.Model.Sip;
using TelveRel.Bindings;
using Evbeto.AIP.Sip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AoComponents.UI;
using TelveRel;
using AoComponents.UI.Dialogs;

namespace AoComponents.Views
{
    /// <summary>
    /// Permite editar una lista de extensiones y una lista de grupos.
    /// </summary>
    public class ConfiguracionServicioSipDialog : DialogBase, IConfiguracionServicioSipView, ITextInputValidator
    {
        /// <summary>
        /// This is null when InnerController does not implement
        /// IConfiguracionServicioSipController.
        /// </summary>
        public IConfiguracionServicioSipController Controller => this.InnerController as IConfiguracionServicioSipController;

        /// <summary>
        /// Extensiones actuales.
        /// </summary>
        public ClientExtension[] Extensions
        {
            get
            {
                // Returns a copy, so changing the array does not change the list the grid shows.
                return this._extensions.ToArray();
            }

            set
            {
                // The field keeps the same BindingList instance because the grid was bound to it
                // in the constructor. Incoming items are merged into it rather than the field
                // being replaced.
                this._extensions.AddAndRemoveItems(value);
            }
        }
        /// <summary>
        /// This instance is bound to _listExtensions for the dialog's lifetime and must never be
        /// reassigned.
        /// </summary>
        BindingList<ClientExtension> _extensions = new BindingList<ClientExtension>();

        /// <summary>
        /// Grupos actuales.
        /// </summary>
        public Conference[] Groups
        {
            get
            {
                // Like Extensions, this returns a snapshot array; GetTextError reads it to reject
                // a new extension name that matches a group name.
                return this._groups.ToArray();
            }

            set
            {
                // Merges into the instance bound to _listGroups, as the Extensions setter does for
                // its list.
                this._groups.AddAndRemoveItems(value);
            }
        }
        /// <summary>
        /// This instance is bound to _listGroups for the dialog's lifetime and must never be
        /// reassigned.
        /// </summary>
        BindingList<Conference> _groups = new BindingList<Conference>();

        /// <summary>
        /// Mostrar el aviso de servidor SIP con DHCP.
        /// </summary>
        public bool ShowDhcpWarning
        {
            get
            {
                // WinForms reports Visible as false while any parent is hidden, so before the
                // dialog is shown this can read false even after true was set.
                return this._dhcpSipWarning.Visible;
            }

            set
            {
                this._dhcpSipWarning.Visible = value;
            }
        }

        /// <summary>
        /// Inicializar.
        /// </summary>
        public ConfiguracionServicioSipDialog()
        {
            // Must come first, because the lines below use grids and buttons that
            // InitializeComponent creates.
            InitializeComponent();

            // The header is blanked here and again after culture resources load, so the delete
            // column never shows a caption.
            this._colDeleteButton.HeaderText = "";
            // Replaces the empty object array that the designer assigned, so the extensions grid
            // now shows _extensions.
            this._listExtensions.Items = this._extensions;
            // The designer left this grid's Items null; from here on it shows _groups.
            this._listGroups.Items = this._groups;

            // These buttons are enabled only while their grid has a selected item. The add and
            // remove handlers depend on this when they cast SelectedItem without a null check.
            this._btAddExtensionToGroup.AddBinding("Enabled", _listGroups, "SelectedItem").FormatAsNotNull();
            this._btRemoveExtensionFromGroup.AddBinding("Enabled", _listCurrentGroupExtensions, "SelectedItem").FormatAsNotNull();
        }

        /// <summary>
        /// Replaces the fixed Spanish and English captions set in InitializeComponent with strings
        /// from GetString, after the base class has loaded its own resources.
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            this.Text = this.GetString("configuracionserviciosip.title");
            this._btAddExtension.Text = this.GetString("common.crear");
            this._colDeleteButton.HeaderText = "";
            // UseColumnTextForButtonValue is set in the designer, so every row's button shows this
            // one text.
            this._colDeleteButton.Text = this.GetString("common.borrar");
            this._colExtensionName.HeaderText = this.GetString("common.extension");
            this._colClientName.HeaderText = this.GetString("configuracionserviciosip.clientname.headertext");
            this._lbExtensionInfo.Text = this.GetString("configuracionserviciosip.extensioninfo.text");
                          
            this._tabExtensions.Text = this.GetString("configuracionserviciosip.extensionstab.text");
            this._tabExtensionsGroups.Text = this.GetString("configuracionserviciosip.extensionsgroupstab.text");

            this._lbGroupsInfo.Text = this.GetString("configuracionserviciosip.groupsinfo.text");
            this._colGroupName.HeaderText = this.GetString("common.nombre");
            this._colExtensionForGroup.HeaderText = this.GetString("common.extension");
            this._btAddGroup.Text = this.GetString("common.crear");
            this._btRemoveGroup.Text = this.GetString("common.borrar");
            this._btAddExtensionToGroup.Text = this.GetString("configuracionserviciosip.addextensiontogroup.text");
            this._btRemoveExtensionFromGroup.Text = this.GetString("configuracionserviciosip.removeextensionfromgroup.text");
        }

        #region EXTENSIONES

        //añadir
        private void _btAddExtension_Click(object sender, EventArgs e)
        {
            // Disposing the name and password prompt is safe only after Usuario and PasswordActual
            // have been read, which is why the controller call stays inside the using block.
            using (var dialog = UsuarioPasswordDialog.NuevoUsuario())
            {
                //especialmente para sip extensions, no validaremos si el nombre es válido para el sistema, porque es otro el que controla estas extensions, por lo tanto, directamente le damos el texto ya calculado.

                dialog.UsuarioErrorTextProvider = GetTextError;

                // Cancelling makes no controller call and leaves the extension list unchanged.
                if (dialog.ShowDialog() != DialogResult.OK) return;

                // The new extension does not appear here; the grid shows it only once the
                // Extensions setter receives it.
                this.Controller.AddExtension(dialog.Usuario, dialog.PasswordActual);
            }
        }

        /// <summary>
        /// Public because it is handed to the name dialog as UsuarioErrorTextProvider and runs for
        /// each name typed there. The duplicate check comes before the format check, so if "Ext1"
        /// already exists, typing "Ext1" reports only the duplicate message, even when the name
        /// would also fail IsValidUserName.
        /// </summary>
        public string GetTextError(string user)
        {
            // Extension users and group names share one namespace, so a new extension may not
            // reuse either kind of name. The match is exact and case-sensitive, so "Ext1" and
            // "ext1" are both accepted.
            var users = this.Extensions.Select(ex => ex.User);
            var groupNames = this.Groups.Select(g => g.Name); // grupos también usan el nombre de usuario.

            if(users.Concat(groupNames).Any(name => name == user))
            {
                return this.GetString("usuariopassworddialog.error.usuarioexiste.text");
            }

            // comprobar si es válido un nombre de extensión.
            if(!ExtensionValidator.IsValidUserName(user))
            {
                // Si no es válido, mostrar error de que extension no es válida para el cliente.
                return this.GetString("sipservice.invalidextensionname.error");
            }

            // A null result tells the name dialog that the name is valid.
            return null;
        }

        #endregion

        #region UTILIDADES

        /// <summary>
        /// Shows a confirmation with a shared title and the given message, and returns whether the
        /// user confirmed. Both delete handlers and the remove-members handler use it.
        /// </summary>
        private bool AskUserToRemoveItem(string text)
        {
            using(var result = UserDialogs.GetAskDelete(this.GetString("configuracionserviciosip.askuser.title"), text))
            {
                result.Show();
                // DialogResult is a nullable bool here. Only true counts as confirmation, so a
                // closed or undecided dialog keeps the item.
                return result.DialogResult == true;
            }
        }

        #endregion

        #region GRUPOS

        //mostrar el grupo seleccionado, sus extensiones.
        private void _listGroups_SelectedItemChanged(object sender, EventArgs e)
        {
            // With no group selected this yields null, which empties the members grid.
            this._listCurrentGroupExtensions.Items = (this._listGroups.SelectedItem as Conference)?.Extensions;
        }

        /// <summary>
        /// Runs for every cell click in the extensions grid, but acts only on the delete button
        /// column.
        /// </summary>
        private void _listExtensiones_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row arrive with RowIndex -1 and are ignored.
            if (e.RowIndex < 0) return;
            // Compares the column object, not an index, so the check still holds if the columns
            // are reordered.
            if (this._listExtensions.Columns[e.ColumnIndex] != this._colDeleteButton) return;

            // With FullRowSelect, clicking the button cell has already selected its row. That is
            // why SelectedItem is the clicked extension.
            var extension = (ClientExtension)this._listExtensions.SelectedItem;

            if (AskUserToRemoveItem(this.GetString("configuracionserviciosip.askuser.deleteextension.text")))
            {
                // The extension is removed by its User name, and its row disappears only when
                // Extensions is set again.
                this.Controller.RemoveExtension(extension.User);
            }
        }

        //click añadir extension a grupo.
        private void _btAddExtensionToGroup_Click(object sender, EventArgs e)
        {
            var group = (Conference)this._listGroups.SelectedItem;

            // A group member's Name is compared with an extension's User. Extensions already in
            // the group are left out, so a group with members "a" and "b" offers only "c" out of
            // "a", "b" and "c".
            var groupExtensionNames = group.Extensions.Select(ex => ex.Name);
            // This query is lazy and is evaluated once, by ToArray below.
            var items = this.Extensions.Select(ex => ex.User).Where(ex => !groupExtensionNames.Contains(ex));

            // The selection dialog receives plain user-name strings and returns the chosen ones in
            // SelectedItems. If every extension is already in the group, it opens with an empty
            // list.
            using (var dialog = new ListaSeleccionDialog())
            {
                dialog.MultiSelection = true;
                dialog.Titulo = this.GetString("common.extensions");
                dialog.Items = items.ToArray();

                if (dialog.ShowDialog() != DialogResult.OK) return;

                // The controller is called once per selected extension. Picking three extensions
                // gives three AddExtensionToGroup calls.
                foreach (var item in dialog.SelectedItems)
                {
                    // Sends the group's Name and one extension's User string per call.
                    this.Controller.AddExtensionToGroup(group.Name, item);
                }
            }
        }

        //borrar grupo
        private void _btRemoveGroup_Click(object sender, EventArgs e)
        {
            // Unlike the add handlers, this uses as with a null check, because the delete-group
            // button has no Enabled binding.
            var group = this._listGroups.SelectedItem as Conference;
            // Delete does nothing when no group is selected.
            if (group == null) return;

            if (AskUserToRemoveItem(this.GetString("configuracionserviciosip.askuser.deletegroup.text")))
            {
                // The group is removed by Name. Its row leaves the grid only when Groups is set
                // again.
                this.Controller.RemoveExtensionGroup(group.Name);
            }
        }

        //añadir grupo.
        private void _btAddGroup_Click(object sender, EventArgs e)
        {
            // The text input dialog is resolved fresh through CommonDialogs on each click and is
            // given this form.
            using (var dialog = this.CommonDialogs.GetTextInput(this))
            {
                // Reuses this dialog's localized title for the input window.
                dialog.Title = this.Text;
                dialog.Caption = this.GetString("configuracionserviciosip.addgroup.text");
                dialog.Show();

                // As in AskUserToRemoveItem, only a true result continues; false or null adds
                // nothing.
                if (dialog.DialogResult != true) return;

                // The typed text is passed to the controller unchanged.
                this.Controller.AddExtenionGroup(dialog.Data);
            }
        }

        //borrar extensiones del grupo.
        private void _btRemoveExtensionFromGroup_Click(object sender, EventArgs e)
        {
            // A member row can be selected only while the members grid lists a selected group's
            // Extensions, and this button is enabled only with such a row selected.
            var group = (Conference)this._listGroups.SelectedItem;

            // This query is lazy. The selected rows are read only when the controller enumerates
            // it, after the confirmation.
            var items = this._listCurrentGroupExtensions.SelectedRows.Cast<DataGridViewRow>()
                .Select(row => new { row, user = row.DataBoundItem as ConferenceUser })
                .Select(a => a.user.Name);

            // GetString receives the group name as an argument, so the confirmation message can
            // name the group being changed.
            if (AskUserToRemoveItem(this.GetString("configuracionserviciosip.askuser.removeextensionfromgroup.text_x", group.Name)))
            {
                // Member Name strings are sent in one call. Because the members grid keeps the
                // default multi-select, several selected rows mean several names.
                Controller.RemoveExtensionsFromGroup(group.Name, items);
            }
        }

        #endregion

        /// <summary>
        /// The dialogs service is resolved on every access, not cached.
        /// </summary>
        private ICommonDialogs CommonDialogs => ServiceLocator.Instancia().Resolve<ICommonDialogs>();

        #region DISEÑADOR

        /// <summary>
        /// Nothing in InitializeComponent assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl _controlTab;
        private System.Windows.Forms.TabPage _tabExtensions;
        private System.Windows.Forms.TabPage _tabExtensionsGroups;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The three grids are ReadonlyGridView instances whose Items property is what the code
        /// above assigns.
        /// </summary>
        private AoComponents.UI.ReadonlyGridView _listExtensions;
        private System.Windows.Forms.Label _lbExtensionInfo;
        private System.Windows.Forms.Button _btAddExtension;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button _btAddGroup;
        private System.Windows.Forms.Button _btRemoveGroup;
        private AoComponents.UI.ReadonlyGridView _listGroups;
        private AoComponents.UI.ReadonlyGridView _listCurrentGroupExtensions;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Button _btAddExtensionToGroup;
        private System.Windows.Forms.Button _btRemoveExtensionFromGroup;
        private System.Windows.Forms.Label _lbGroupsInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colExtensionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colClientName;
        private System.Windows.Forms.DataGridViewButtonColumn _colDeleteButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colGroupName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colExtensionForGroup;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Banner at the top of the dialog; ShowDhcpWarning reads and sets its visibility.
        /// </summary>
        private AoComponents.UI.Prefabs.SipServerDhcpWarning _dhcpSipWarning;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table with the DHCP warning banner above a two-tab control. The
        /// first tab holds the extensions grid with its delete button column, and the second holds
        /// the single-select groups grid, the members grid and their buttons. The click handlers
        /// and the group selection handler are wired here. Layout is suspended while controls are
        /// added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfiguracionServicioSipDialog));
            this._controlTab = new System.Windows.Forms.TabControl();
            this._tabExtensions = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._listExtensions = new AoComponents.UI.ReadonlyGridView();
            this._colExtensionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colClientName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDeleteButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this._lbExtensionInfo = new System.Windows.Forms.Label();
            this._btAddExtension = new System.Windows.Forms.Button();
            this._tabExtensionsGroups = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._btAddGroup = new System.Windows.Forms.Button();
            this._btRemoveGroup = new System.Windows.Forms.Button();
            this._listGroups = new AoComponents.UI.ReadonlyGridView();
            this._colGroupName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._listCurrentGroupExtensions = new AoComponents.UI.ReadonlyGridView();
            this._colExtensionForGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this._btAddExtensionToGroup = new System.Windows.Forms.Button();
            this._btRemoveExtensionFromGroup = new System.Windows.Forms.Button();
            this._lbGroupsInfo = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._dhcpSipWarning = new AoComponents.UI.Prefabs.SipServerDhcpWarning();
            this._controlTab.SuspendLayout();
            this._tabExtensions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listExtensions)).BeginInit();
            this._tabExtensionsGroups.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._listCurrentGroupExtensions)).BeginInit();
            this.flowLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _controlTab
            // 
            this._controlTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._controlTab.Controls.Add(this._tabExtensions);
            this._controlTab.Controls.Add(this._tabExtensionsGroups);
            this._controlTab.Location = new System.Drawing.Point(3, 60);
            this._controlTab.Name = "_controlTab";
            this._controlTab.SelectedIndex = 0;
            this._controlTab.Size = new System.Drawing.Size(554, 335);
            this._controlTab.TabIndex = 0;
            // 
            // _tabExtensions
            // 
            this._tabExtensions.Controls.Add(this.tableLayoutPanel1);
            this._tabExtensions.Location = new System.Drawing.Point(4, 22);
            this._tabExtensions.Name = "_tabExtensions";
            this._tabExtensions.Padding = new System.Windows.Forms.Padding(3);
            this._tabExtensions.Size = new System.Drawing.Size(546, 309);
            this._tabExtensions.TabIndex = 0;
            this._tabExtensions.Text = "Extensiones";
            this._tabExtensions.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._listExtensions, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbExtensionInfo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._btAddExtension, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(540, 303);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // _listExtensions
            // 
            this._listExtensions.AllowUserToAddRows = false;
            this._listExtensions.AllowUserToDeleteRows = false;
            this._listExtensions.AllowUserToResizeRows = false;
            this._listExtensions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listExtensions.AutoGenerateColumns = false;
            this._listExtensions.BackgroundColor = System.Drawing.SystemColors.Window;
            this._listExtensions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._listExtensions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colExtensionName,
            this._colClientName,
            this._colDeleteButton});
            this._listExtensions.DataSource = new object[0];
            this._listExtensions.Items = new object[0];
            this._listExtensions.Location = new System.Drawing.Point(3, 75);
            this._listExtensions.Name = "_listExtensions";
            this._listExtensions.ReadOnly = true;
            this._listExtensions.RowHeadersVisible = false;
            this._listExtensions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._listExtensions.Size = new System.Drawing.Size(534, 196);
            this._listExtensions.TabIndex = 0;
            this._listExtensions.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._listExtensiones_CellClick);
            // 
            // _colExtensionName
            // 
            this._colExtensionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colExtensionName.DataPropertyName = "User";
            this._colExtensionName.HeaderText = "Name";
            this._colExtensionName.Name = "_colExtensionName";
            this._colExtensionName.ReadOnly = true;
            // 
            // _colClientName
            // 
            this._colClientName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colClientName.DataPropertyName = "ClientName";
            this._colClientName.HeaderText = "Client name";
            this._colClientName.Name = "_colClientName";
            this._colClientName.ReadOnly = true;
            // 
            // _colDeleteButton
            // 
            this._colDeleteButton.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this._colDeleteButton.HeaderText = "Delete";
            this._colDeleteButton.Name = "_colDeleteButton";
            this._colDeleteButton.ReadOnly = true;
            this._colDeleteButton.Text = "Delete";
            this._colDeleteButton.UseColumnTextForButtonValue = true;
            this._colDeleteButton.Width = 44;
            // 
            // _lbExtensionInfo
            // 
            this._lbExtensionInfo.AutoSize = true;
            this._lbExtensionInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this._lbExtensionInfo.Location = new System.Drawing.Point(3, 14);
            this._lbExtensionInfo.Margin = new System.Windows.Forms.Padding(3, 14, 3, 6);
            this._lbExtensionInfo.Name = "_lbExtensionInfo";
            this._lbExtensionInfo.Size = new System.Drawing.Size(521, 52);
            this._lbExtensionInfo.TabIndex = 1;
            this._lbExtensionInfo.Text = resources.GetString("_lbExtensionInfo.Text");
            // 
            // _btAddExtension
            // 
            this._btAddExtension.Location = new System.Drawing.Point(3, 277);
            this._btAddExtension.Name = "_btAddExtension";
            this._btAddExtension.Size = new System.Drawing.Size(75, 23);
            this._btAddExtension.TabIndex = 2;
            this._btAddExtension.Text = "Crear";
            this._btAddExtension.UseVisualStyleBackColor = true;
            this._btAddExtension.Click += new System.EventHandler(this._btAddExtension_Click);
            // 
            // _tabExtensionsGroups
            // 
            this._tabExtensionsGroups.Controls.Add(this.tableLayoutPanel2);
            this._tabExtensionsGroups.Location = new System.Drawing.Point(4, 22);
            this._tabExtensionsGroups.Name = "_tabExtensionsGroups";
            this._tabExtensionsGroups.Padding = new System.Windows.Forms.Padding(3);
            this._tabExtensionsGroups.Size = new System.Drawing.Size(546, 309);
            this._tabExtensionsGroups.TabIndex = 1;
            this._tabExtensionsGroups.Text = "Grupos de extensiones";
            this._tabExtensionsGroups.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.10989F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.89011F));
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._listGroups, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._listCurrentGroupExtensions, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel3, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this._lbGroupsInfo, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(540, 303);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this._btAddGroup);
            this.flowLayoutPanel2.Controls.Add(this._btRemoveGroup);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 271);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(162, 29);
            this.flowLayoutPanel2.TabIndex = 8;
            // 
            // _btAddGroup
            // 
            this._btAddGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btAddGroup.AutoSize = true;
            this._btAddGroup.Location = new System.Drawing.Point(3, 3);
            this._btAddGroup.Name = "_btAddGroup";
            this._btAddGroup.Size = new System.Drawing.Size(75, 23);
            this._btAddGroup.TabIndex = 1;
            this._btAddGroup.Text = "Nuevo";
            this._btAddGroup.UseVisualStyleBackColor = true;
            this._btAddGroup.Click += new System.EventHandler(this._btAddGroup_Click);
            // 
            // _btRemoveGroup
            // 
            this._btRemoveGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btRemoveGroup.AutoSize = true;
            this._btRemoveGroup.Location = new System.Drawing.Point(84, 3);
            this._btRemoveGroup.Name = "_btRemoveGroup";
            this._btRemoveGroup.Size = new System.Drawing.Size(75, 23);
            this._btRemoveGroup.TabIndex = 2;
            this._btRemoveGroup.Text = "Borrar";
            this._btRemoveGroup.UseVisualStyleBackColor = true;
            this._btRemoveGroup.Click += new System.EventHandler(this._btRemoveGroup_Click);
            // 
            // _listGroups
            // 
            this._listGroups.AllowUserToAddRows = false;
            this._listGroups.AllowUserToDeleteRows = false;
            this._listGroups.AllowUserToResizeRows = false;
            this._listGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listGroups.BackgroundColor = System.Drawing.SystemColors.Window;
            this._listGroups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._listGroups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colGroupName});
            this._listGroups.Items = null;
            this._listGroups.Location = new System.Drawing.Point(3, 49);
            this._listGroups.MultiSelect = false;
            this._listGroups.Name = "_listGroups";
            this._listGroups.ReadOnly = true;
            this._listGroups.RowHeadersVisible = false;
            this._listGroups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._listGroups.Size = new System.Drawing.Size(210, 219);
            this._listGroups.TabIndex = 10;
            this._listGroups.SelectionChanged += new System.EventHandler(this._listGroups_SelectedItemChanged);
            // 
            // _colGroupName
            // 
            this._colGroupName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colGroupName.DataPropertyName = "Name";
            this._colGroupName.HeaderText = "Group name";
            this._colGroupName.Name = "_colGroupName";
            this._colGroupName.ReadOnly = true;
            // 
            // _listCurrentGroupExtensions
            // 
            this._listCurrentGroupExtensions.AllowUserToAddRows = false;
            this._listCurrentGroupExtensions.AllowUserToDeleteRows = false;
            this._listCurrentGroupExtensions.AllowUserToResizeRows = false;
            this._listCurrentGroupExtensions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listCurrentGroupExtensions.BackgroundColor = System.Drawing.SystemColors.Window;
            this._listCurrentGroupExtensions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._listCurrentGroupExtensions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colExtensionForGroup});
            this._listCurrentGroupExtensions.Items = null;
            this._listCurrentGroupExtensions.Location = new System.Drawing.Point(219, 49);
            this._listCurrentGroupExtensions.Name = "_listCurrentGroupExtensions";
            this._listCurrentGroupExtensions.ReadOnly = true;
            this._listCurrentGroupExtensions.RowHeadersVisible = false;
            this._listCurrentGroupExtensions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._listCurrentGroupExtensions.Size = new System.Drawing.Size(318, 219);
            this._listCurrentGroupExtensions.TabIndex = 11;
            // 
            // _colExtensionForGroup
            // 
            this._colExtensionForGroup.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colExtensionForGroup.DataPropertyName = "Name";
            this._colExtensionForGroup.HeaderText = "Extension";
            this._colExtensionForGroup.Name = "_colExtensionForGroup";
            this._colExtensionForGroup.ReadOnly = true;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel3.Controls.Add(this._btAddExtensionToGroup);
            this.flowLayoutPanel3.Controls.Add(this._btRemoveExtensionFromGroup);
            this.flowLayoutPanel3.Location = new System.Drawing.Point(298, 271);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(239, 29);
            this.flowLayoutPanel3.TabIndex = 12;
            // 
            // _btAddExtensionToGroup
            // 
            this._btAddExtensionToGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btAddExtensionToGroup.AutoSize = true;
            this._btAddExtensionToGroup.Location = new System.Drawing.Point(3, 3);
            this._btAddExtensionToGroup.Name = "_btAddExtensionToGroup";
            this._btAddExtensionToGroup.Size = new System.Drawing.Size(134, 23);
            this._btAddExtensionToGroup.TabIndex = 1;
            this._btAddExtensionToGroup.Text = "Añadir extensión";
            this._btAddExtensionToGroup.UseVisualStyleBackColor = true;
            this._btAddExtensionToGroup.Click += new System.EventHandler(this._btAddExtensionToGroup_Click);
            // 
            // _btRemoveExtensionFromGroup
            // 
            this._btRemoveExtensionFromGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btRemoveExtensionFromGroup.AutoSize = true;
            this._btRemoveExtensionFromGroup.Location = new System.Drawing.Point(143, 3);
            this._btRemoveExtensionFromGroup.Name = "_btRemoveExtensionFromGroup";
            this._btRemoveExtensionFromGroup.Size = new System.Drawing.Size(93, 23);
            this._btRemoveExtensionFromGroup.TabIndex = 2;
            this._btRemoveExtensionFromGroup.Text = "Quitar extension";
            this._btRemoveExtensionFromGroup.UseVisualStyleBackColor = true;
            this._btRemoveExtensionFromGroup.Click += new System.EventHandler(this._btRemoveExtensionFromGroup_Click);
            // 
            // _lbGroupsInfo
            // 
            this._lbGroupsInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbGroupsInfo.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this._lbGroupsInfo, 2);
            this._lbGroupsInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this._lbGroupsInfo.Location = new System.Drawing.Point(3, 14);
            this._lbGroupsInfo.Margin = new System.Windows.Forms.Padding(3, 14, 3, 6);
            this._lbGroupsInfo.Name = "_lbGroupsInfo";
            this._lbGroupsInfo.Size = new System.Drawing.Size(534, 26);
            this._lbGroupsInfo.TabIndex = 14;
            this._lbGroupsInfo.Text = "Los grupos son extensiones especiales que agrupan a otras, para poder hacer llamadas de uno a varios destinos.";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this._controlTab, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this._dhcpSipWarning, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(560, 398);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // _dhcpSipWarning
            // 
            this._dhcpSipWarning.AutoSize = true;
            this._dhcpSipWarning.Location = new System.Drawing.Point(3, 3);
            this._dhcpSipWarning.Name = "_dhcpSipWarning";
            this._dhcpSipWarning.Size = new System.Drawing.Size(554, 51);
            this._dhcpSipWarning.TabIndex = 1;
            // 
            // ConfiguracionServicioSipDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 398);
            this.Controls.Add(this.tableLayoutPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfiguracionServicioSipDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Configuración de servicio SIP";
            this._controlTab.ResumeLayout(false);
            this._tabExtensions.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listExtensions)).EndInit();
            this._tabExtensionsGroups.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._listGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._listCurrentGroupExtensions)).EndInit();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
