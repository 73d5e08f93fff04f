/*
 * Hosts one or more category pages in a dialog and sizes the dialog to fit the page being shown.
 * Assigning the page controllers picks the layout: exactly one controller goes into a plain panel,
 * and more than one become tabs bound to a tab control. The container that is not used is hidden.
 * After each layout change and each tab switch, the dialog recomputes its client size from the
 * visible page's size hint.
 */
using AoComponents.Controllers.GestorArchivos;
using AoComponents.Views.Pages.GestorArchivos;
using TelveRel.Winforms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views
{
    public class GestorArchivosRemotosDialog : DialogBase, IGestorArchivosRemotosView
    {
        private Controllers.GestorArchivos.ICategoryPageController[] _categoryControllers;
        private System.ComponentModel.IContainer components;
        private TelveRel.Winforms.TabControl _tabControl;
        private TelveRel.Winforms.Panel _singleViewPanel;

        /// <summary>
        /// The `as` cast gives null when InnerController is not this controller type.
        /// </summary>
        public Controllers.IGestorArchivosRemotosController Controller => InnerController as Controllers.IGestorArchivosRemotosController;

        public GestorArchivosRemotosDialog()
        {
            InitializeComponent();
            // Both containers fill the client area, which overrides the designer positions; only
            // one is visible at a time, so they never overlap on screen.
            _tabControl.Dock = DockStyle.Fill;
            _singleViewPanel.Dock = DockStyle.Fill;
        }

        public IEnumerable<ICategoryPageController> ControladoresPaginas
        {
            get { return _categoryControllers; }
            set
            {
                // ToArray runs before the layout is chosen, so a null sequence throws here and the
                // layout is left unchanged.
                _categoryControllers = value.ToArray();
                OnCategoryControllersChanged();
            }
        }

        public void NotificarErrorMemoriaInterna()
        {
            _tabControl.Enabled = false;
            MessageBox.Show(GetString("gestor_archivos_remotos_error_memoria"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void OnCategoryControllersChanged()
        {
            // With a null array the null-conditional gives null, so both count tests are false and
            // control reaches the throw, just as it does for an empty array.
            if (_categoryControllers?.Length == 1)
            {
                ConfigureViewForSingleCategory();
                return;
            }
            if (_categoryControllers?.Length > 1)
            {
                ConfigureViewForManyCategories();
                return;
            }
            throw new NotImplementedException("Not view configuration for empty/null categories");
        }


        private void ConfigureViewForManyCategories()
        {
            _tabControl.Visible = true;
            _singleViewPanel.Visible = false;
            _tabControl.DataSource = _categoryControllers;
            FitSizeOfDialogToViewHint();
        }

        private void ConfigureViewForSingleCategory()
        {
            _tabControl.Visible = false;
            _singleViewPanel.Visible = true;

            var onlyController = _categoryControllers.First();
            _singleViewPanel.Controller = onlyController;
            FitSizeOfDialogToViewHint();
        }

        private void _tabControl_TabIndexChanged(object sender, EventArgs e)
        {
            FitSizeOfDialogToViewHint();
        }

        private void FitSizeOfDialogToViewHint()
        {
            // Only the visible container holds the current page, so the same controller count that
            // the two Configure methods switch on picks the source.
            var currentView = (_categoryControllers?.Length > 1 ? _tabControl.VistaActual : _singleViewPanel.View) as ICategoryPage;
            // The page may be missing or may not implement ICategoryPage; either way the dialog
            // keeps its current size.
            if (currentView == null)
                return;

            Size size = currentView.SizeHint;
            if (size.IsEmpty)
                return;

            // Example: a 300x200 hint, a tab header height of 20 and a margin of 3 on every side
            // give 306x226. The header height is added in both layouts.
            int controlHeight = _tabControl.ItemSize.Height;
            size += new Size(0, controlHeight);
            int extraWidth = _tabControl.Margin.Left + _tabControl.Margin.Right;
            int extraHeight = _tabControl.Margin.Top + _tabControl.Margin.Bottom;
            size += new Size(extraWidth, extraHeight);

            ClientSize = size;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The constructor later replaces the positions and sizes set here. One handler is wired to
        /// both SelectedIndexChanged and TabIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this._singleViewPanel = new TelveRel.Winforms.Panel();
            this._tabControl = new TelveRel.Winforms.TabControl();
            this.SuspendLayout();
            // 
            // _singleViewPanel
            // 
            this._singleViewPanel.Controller = null;
            this._singleViewPanel.Location = new System.Drawing.Point(12, 199);
            this._singleViewPanel.Name = "_singleViewPanel";
            this._singleViewPanel.Size = new System.Drawing.Size(298, 141);
            this._singleViewPanel.TabIndex = 1;
            // 
            // _tabControl
            // 
            this._tabControl.ControladorSeleccionado = null;
            this._tabControl.DataSource = null;
            this._tabControl.Location = new System.Drawing.Point(12, 3);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(298, 190);
            this._tabControl.TabIndex = 0;
            this._tabControl.SelectedIndexChanged += new System.EventHandler(this._tabControl_TabIndexChanged);
            this._tabControl.TabIndexChanged += new System.EventHandler(this._tabControl_TabIndexChanged);
            // 
            // GestorArchivosRemotosDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 431);
            this.Controls.Add(this._singleViewPanel);
            this.Controls.Add(this._tabControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GestorArchivosRemotosDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GestorArchivosRemotosDialog";
            this.ResumeLayout(false);
        }
    }
}
