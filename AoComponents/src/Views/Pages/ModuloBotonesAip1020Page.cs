/*
 * A WinForms page that shows a button panel with eight zone buttons and four operation buttons.
 * Each button is colored by whether its controller reports it configured. Selecting a button hosts
 * that button's editing page in a side panel. SetController makes this page the LifetimeFinalizer
 * of every child controller, subscribes to their EstaConfiguradoChanged events and paints the
 * initial state. DisposeController removes those subscriptions and clears the module controller's
 * View. On each selection change, the previous button controller's View is cleared and the side
 * panel is emptied. A page is then taken from a RecyclerContainer for the new controller,
 * assembled with it and docked.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.Helpers;
using TelveRel;
using TelveRel.Extensions;
using TelveRel.Winforms;
using TelveRel.Winforms.Launching;

namespace AoComponents.Views.Pages
{
    public class ModuloBotonesAip1020Page : UserControlBase, IModuloBotonesAip1020View
    {
        private IModuloBotonesAip1020Controller _controller;
        /// <summary>
        /// The zone or operation controller currently assembled with the hosted page. It is typed
        /// as object because it can be either interface, and it is null before the first selection.
        /// </summary>
        private object _controlladorBotonActual;
        /// <summary>
        /// Supplies the editing pages per controller. It is disposed through the Disposed handler
        /// in the constructor, not in Dispose(bool).
        /// </summary>
        private RecyclerContainer _recyclerContainer = new RecyclerContainer();

        public ModuloBotonesAip1020Page()
        {
            InitializeComponent();
            _aip1020Panel.SelectedButtonChanged += _aip1020Panel_SelectedButtonChanged;
            // The designer Dispose override only releases components, so this handler is what
            // disposes the recycled pages.
            this.Disposed += (s, e) => _recyclerContainer.Dispose();
        }

        /// <summary>
        /// Requires at least 8 Zonas and 4 Operaciones, mapped by position: index 0 goes to
        /// Zone1/Operation1, and so on. For example, Zonas[2].EstaConfigurado == true sets the
        /// Zone3 button to true.
        /// </summary>
        private void RefrescarColoresBotones()
        {
            _aip1020Panel[UI.Aip1020Button.Zone1] = _controller.Zonas[0].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Zone2] = _controller.Zonas[1].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Zone3] = _controller.Zonas[2].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Zone4] = _controller.Zonas[3].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Zone5] = _controller.Zonas[4].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Zone6] = _controller.Zonas[5].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Zone7] = _controller.Zonas[6].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Zone8] = _controller.Zonas[7].EstaConfigurado;

            _aip1020Panel[UI.Aip1020Button.Operation1] = _controller.Operaciones[0].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Operation2] = _controller.Operaciones[1].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Operation3] = _controller.Operaciones[2].EstaConfigurado;
            _aip1020Panel[UI.Aip1020Button.Operation4] = _controller.Operaciones[3].EstaConfigurado;
        }

        public void DisposeController()
        {
            if (_controller != null)
            {
                // Events are unhooked while _controller is still set, because
                // DesengancharEventosControlador walks its Zonas and Operaciones.
                DesengancharEventosControlador();
                _controller.View = null; //Quitamos referencia para que no intente disparar sobre nosotros
            }
            _controller = null;
        }

        private void DesengancharEventosControlador()
        {
            if (_controller == null) return;
            foreach (IBotonZonaAip1020Controller controladorBoton in _controller.Zonas)
            {
                controladorBoton.EstaConfiguradoChanged -= Controller_EstaConfiguradoChanged;
            }
            foreach (IBotonAccionAip1020Controller controladorBoton in _controller.Operaciones)
            {
                controladorBoton.EstaConfiguradoChanged -= Controller_EstaConfiguradoChanged;
            }
        }

        public void SetController(object controller)
        {
            _controller = (IModuloBotonesAip1020Controller)controller;

            //Avisamos de que ellos son responsables de liberarse, por eso le damos acceso. Pero el control visual de estos controles los llevamos nosotros.
            foreach (var controladorBoton in _controller.Zonas)
            {
                controladorBoton.LifetimeFinalizer = this;
            }
            foreach (var controladorBoton in _controller.Operaciones)
            {
                controladorBoton.LifetimeFinalizer = this;
            }

            // Events are hooked first and then the panel is painted once, so it reflects the
            // current state without waiting for an event.
            EngancharEventosControlador();
            RefrescarColoresBotones();
        }

        private void EngancharEventosControlador()
        {
            if (_controller == null) return;
            foreach (IBotonZonaAip1020Controller controladorBoton in _controller.Zonas)
            {
                controladorBoton.EstaConfiguradoChanged += Controller_EstaConfiguradoChanged;
            }
            foreach (IBotonAccionAip1020Controller controladorBoton in _controller.Operaciones)
            {
                controladorBoton.EstaConfiguradoChanged += Controller_EstaConfiguradoChanged;
            }
        }

        /// <summary>
        /// A change in any single zone or operation repaints all twelve buttons.
        /// </summary>
        private void Controller_EstaConfiguradoChanged(object sender, EventArgs e)
        {
            RefrescarColoresBotones();
        }

        private void _aip1020Panel_SelectedButtonChanged(object sender, EventArgs e)
        {
            // Read before anything else so the whole handler works on the same selection.
            var nuevoBoton = _aip1020Panel.SelectedButton;
            // The old controller's View is cleared before its page leaves the panel, so it stops
            // writing to a page that is no longer shown.
            DesengancharControladorBotonActual();
            // Clear removes the hosted page without disposing it.
            _pagePanel.Controls.Clear();

            if (Aip1020BotonHelper.EsBotonZona(nuevoBoton))
            {
                CargarDatosZonaSeleccionada();
            }
            else if (Aip1020BotonHelper.EsBotonOperacion(nuevoBoton))
            {
                CargarDatosOperacionSeleccionada();
            }
            else { LimpiarControlEdicion(); }
        }

        private void DesengancharControladorBotonActual()
        {
            // Both calls always run; Desenganche does nothing for the type the stored controller
            // does not implement, or when it is null.
            Desenganche<IBotonAccionAip1020Controller>(_controlladorBotonActual, c => c.View = null);

            Desenganche<IBotonZonaAip1020Controller>(_controlladorBotonActual, c => c.View = null);
        }

        /// <summary>
        /// Uses an as-cast, so null or a non-matching object is silently skipped.
        /// </summary>
        private static void Desenganche<T>(object controller, Action<T> doUnlink) where T : class
        {
            var typedController = controller as T;
            if (typedController == null) return;
            doUnlink(typedController);
        }

        private void CargarDatosOperacionSeleccionada()
        {
            var indiceOperacion = Aip1020BotonHelper.GetIndiceBotonOperacion(_aip1020Panel.SelectedButton);
            // Single throws if no controller, or more than one, has the Numero that the helper
            // derived from the selected button.
            IBotonAccionAip1020Controller controlador = _controller.Operaciones.Single(opc => opc.Numero == indiceOperacion);
            Control page = _recyclerContainer.GetControlForController(controlador);
            // The as-cast passes null to AssembleWithView if the page does not implement
            // IBotonAccionDortalix1020View.
            controlador.AssembleWithView(page as IBotonAccionDortalix1020View);
            _controlladorBotonActual = controlador;
            CambiarControlEdicion(page);
        }

        private void CargarDatosZonaSeleccionada()
        {
            var indiceZona = Aip1020BotonHelper.GetIndiceBotonZona(_aip1020Panel.SelectedButton);
            IBotonZonaAip1020Controller controlador = _controller.Zonas.Single(zc => zc.Numero == indiceZona);
            Control page = _recyclerContainer.GetControlForController(controlador);
            // Same pattern as for operations: the page is cast to the zone view interface, or null
            // if it does not implement it.
            controlador.AssembleWithView(page as IBotonZonaAip1020View);         
            // Stored so the next selection change can clear this controller's View.
            _controlladorBotonActual = controlador;
            CambiarControlEdicion(page);            
        }

        private void LimpiarControlEdicion()
        {
            CambiarControlEdicion(null);
        }

        private void CambiarControlEdicion(Control page)
        {
            // Null means nothing to host; the panel was already emptied by the caller.
            if (page == null) return;
            _pagePanel.Controls.Add(page);
            page.Dock = DockStyle.Fill;
            // Moves the focus into the newly hosted page.
            page.Select(); //Si no tiene el foco le ponemos el foco sin afectar
        }

        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.Panel _pagePanel;
        private AoComponents.UI.Aip1020Panel _aip1020Panel;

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
            this._pagePanel = new System.Windows.Forms.Panel();
            this._aip1020Panel = new AoComponents.UI.Aip1020Panel();
            this.SuspendLayout();
            // 
            // _pagePanel
            // 
            this._pagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._pagePanel.Location = new System.Drawing.Point(479, 3);
            this._pagePanel.Name = "_pagePanel";
            this._pagePanel.Size = new System.Drawing.Size(248, 432);
            this._pagePanel.TabIndex = 5;
            //
            // _aip1020Panel
            // 
            this._aip1020Panel.EsModuloExtension = false;
            this._aip1020Panel.Location = new System.Drawing.Point(3, 3);
            this._aip1020Panel.Name = "_aip1020Panel";
            this._aip1020Panel.ShowBorder = false;
            this._aip1020Panel.Size = new System.Drawing.Size(437, 432);
            this._aip1020Panel.TabIndex = 4;
            this._aip1020Panel.Text = "aip1020Panel1";

            // 
            // ModuloBotonesAip1020Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pagePanel);
            this.Controls.Add(this._aip1020Panel);
            this.Name = "ModuloBotonesAip1020Page";
            this.Size = new System.Drawing.Size(730, 444);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
