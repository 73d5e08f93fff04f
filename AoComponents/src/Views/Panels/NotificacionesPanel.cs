/*
 * Shows two drop-down buttons in a status strip, one listing notifications and one listing update
 * progress viewers, each entry tagged with the int id the controller gave it. Insert methods host
 * a new item and wire its click events, which only pass the id back to the controller; the Borrar
 * methods find an entry by id and remove it. After each change the notification count is redrawn
 * into an image or the update button text is reformatted, and the panel hides itself whenever both
 * lists are empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AoComponents.Controllers;
using AoComponents.UI.Notifications;
using TelveRel;
using DorteVik;

namespace AoComponents.Views.Panels
{

	public partial class NotificacionesPanel : UserControlBase, INotificacionesView
	{
		private INotificacionesController _controller;
		private Font _fuenteNotificacion; // fuente para la notificación/contador
		private StringFormat _formatStringNotificacion; // formato para la notificación/contador
		/// <summary>
		/// Reused canvas: the count is redrawn into this same bitmap on every refresh.
		/// </summary>
		private readonly Bitmap _contadorBitmap = new Bitmap( 15 , 15 );
        
		///<inheritdoc/>
		public void DisposeController()
		{
			_controller = null;
		}

		///<inheritdoc/>
		public void SetController(object controller) {
		    _controller = (INotificacionesController) controller;
		}

		public NotificacionesPanel()
		{
			InitializeComponent();
			_tsddbNotificaciones.DropDownDirection = ToolStripDropDownDirection.AboveRight;
			_tsddbUpdates.DropDownDirection = ToolStripDropDownDirection.AboveRight;
			_formatStringNotificacion = new StringFormat
			{
				Alignment = StringAlignment.Center,
				LineAlignment = StringAlignment.Center
			};
			_fuenteNotificacion = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
		}
		
		///<inheritdoc/>
		public void InsertarNotificacion( int id , string texto )
		{
			// The id rides in Tag so handlers and lookups can read it back with Convert.ToInt32.
			var notificacion = new NotificacionItem { Texto = texto, Tag = id };
			notificacion.NotificacionClicked += Notificacion_NotificacionClicked;
			notificacion.IgnorarClicked += Notificacion_IgnorarClicked;
			_tsddbNotificaciones.DropDownItems.Add( notificacion.GetToolStripControlHost() );

			RefrescarContadorNotificaciones();
		}

		private void RefrescarContadorNotificaciones()
		{
			// Counts every hosted item: 3 notifications draw "3" on light red, none draws "0" on
			// light grey.
			int notificaciones = _tsddbNotificaciones.DropDownItems.Count;
			Color background = notificaciones > 0 ? DalvaRel.RojoClaro : DalvaRel.FondoGrisClaro;
            
			using (var gfx = Graphics.FromImage( _contadorBitmap ))
			{
				var rc = new Rectangle { Size = _contadorBitmap.Size, Location = Point.Empty};
				gfx.Clear( background );
				gfx.DrawString(
					Convert.ToString( notificaciones ) , _fuenteNotificacion , Brushes.Black , rc , _formatStringNotificacion );
			}

			_tsddbNotificaciones.Image = _contadorBitmap;
			// The bitmap is changed in place, so a repaint is forced.
			_tsddbNotificaciones.Invalidate();
			RefrescarVisibilidad();
		}

		private void Notificacion_IgnorarClicked( object sender , EventArgs e )
		{
			// Sender must be a Control carrying the id in Tag; the entry stays listed until
			// BorrarNotificacion removes it.
			var id = Convert.ToInt32( ( (Control) sender ).Tag );
			_controller.DescartarNotificacion( id );
		}

		private void Notificacion_NotificacionClicked( object sender , EventArgs e )
		{
			var id = Convert.ToInt32( ( (Control) sender ).Tag );
			_controller.AceptarNotificacion( id );
		}

		///<inheritdoc/>
		public void InsertarProgresoActualizacion(int id , string texto)
		{
			var visor = new VisorActualizacion
			{
				TextoInfo = texto,
				TextoBotonCerrar = ResourceManager.GetString("common.cerrar"),
				Progreso = 0,
				MostrarProgreso = false,
				Tag = id
			};
			visor.ClickCerrar += VisorActualizacion_ClickCerrar;
			_tsddbUpdates.DropDownItems.Add(visor.GetToolStripControlHost());
			RefrescarTextoContadorActualizaciones();
		}

		private void VisorActualizacion_ClickCerrar(object sender, EventArgs e)
		{
			var id = Convert.ToInt32( ( (Control) sender ).Tag );
			_controller.DescartarProgresoActualizacion( id );
		}
        
		private void RefrescarVisibilidad()
		{
			// Removing the last notification while an update viewer remains keeps the panel shown.
			Visible = _tsddbNotificaciones.DropDownItems.Count > 0 || _tsddbUpdates.DropDownItems.Count > 0;
		}
        
		///<inheritdoc/>
		public void ActualizarValorProgresoActualizacion( int id , bool visible , int valor )
		{
			var control = GetControlProgresoActualizacion( id );
			control.MostrarProgreso = visible;
			control.Progreso = valor;
		}

		private VisorActualizacion GetControlProgresoActualizacion(int id)
		{
			// Single throws when no viewer or more than one carries the id, so ids must be
			// inserted once and not yet removed.
			return _tsddbUpdates.DropDownItems.Cast<ToolStripControlHost>()
				.Select(item => (VisorActualizacion) item.Control)
				.Single(visor => id == Convert.ToInt32(visor.Tag));
		}

		private NotificacionItem GetControlNotificacion( int id )
		{
			return _tsddbNotificaciones.DropDownItems.Cast<ToolStripControlHost>()
				.Select( item => (NotificacionItem) item.Control )
				.Single( notificacion => id == Convert.ToInt32( notificacion.Tag ) );
		}

		///<inheritdoc/>
		public void ActualizarTextoProgresoActualizacion( int id , string texto )
		{
			var control = GetControlProgresoActualizacion( id );
			control.TextoInfo = texto;
		}

		///<inheritdoc/>
		public void BorrarNotificacion( int id )
		{
			// Matches on the hosted control's Tag but removes the host item, then refreshes
			// counter image and visibility.
			var control = _tsddbNotificaciones.DropDownItems.Cast<ToolStripControlHost>()
				.Single( item => id == Convert.ToInt32( item.Control.Tag ) );
			
			_tsddbNotificaciones.DropDownItems.Remove( control );
			RefrescarContadorNotificaciones();
		}

		///<inheritdoc/>
		public void BorrarProgresoActualizacion(int id)
		{
			var control = _tsddbUpdates.DropDownItems.Cast<ToolStripControlHost>()
				.Single(item => id == Convert.ToInt32(item.Control.Tag));
			_tsddbUpdates.DropDownItems.Remove(control);
			RefrescarTextoContadorActualizaciones();
		}

		protected override void LoadCultureResources()
		{
			base.LoadCultureResources();
			// The update text takes the item count as a format argument, so it is rebuilt for the
			// new culture.
			RefrescarTextoContadorActualizaciones();
			_tsddbNotificaciones.Text = ResourceManager.GetString("mainfrm._tsddbNotificaciones.text");
		}

		private void RefrescarTextoContadorActualizaciones()
		{
			_tsddbUpdates.Text = ResourceManager.GetString( "mainfrm._tsddbUpdates.Text" , _tsddbUpdates.DropDownItems.Count );
			RefrescarVisibilidad();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Draws the first counter and sets visibility before the panel is shown, even when
			// nothing was inserted.
			RefrescarContadorNotificaciones();
		}
	}
}
