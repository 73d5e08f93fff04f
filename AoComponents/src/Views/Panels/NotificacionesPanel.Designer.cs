namespace AoComponents.Views.Panels
{
	partial class NotificacionesPanel
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificacionesPanel));
			this._statusBar = new System.Windows.Forms.StatusStrip();
			this._tsddbUpdates = new System.Windows.Forms.ToolStripDropDownButton();
			this._tsddbNotificaciones = new System.Windows.Forms.ToolStripDropDownButton();
			this._statusBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// _statusBar
			// 
			this._statusBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this._statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._tsddbUpdates,
			this._tsddbNotificaciones});
			this._statusBar.Location = new System.Drawing.Point(0, 0);
			this._statusBar.MinimumSize = new System.Drawing.Size(483, 22);
			this._statusBar.Name = "_statusBar";
			this._statusBar.Size = new System.Drawing.Size(483, 22);
			this._statusBar.TabIndex = 5;
			this._statusBar.Text = "statusStrip1";
			// 
			// _tsddbUpdates
			// 
			this._tsddbUpdates.Image = ((System.Drawing.Image)(resources.GetObject("_tsddbUpdates.Image")));
			this._tsddbUpdates.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsddbUpdates.Name = "_tsddbUpdates";
			this._tsddbUpdates.Size = new System.Drawing.Size(150, 20);
			this._tsddbUpdates.Text = "_ACTUALIZACIONES_";
			// 
			// _tsddbNotificaciones
			// 
			this._tsddbNotificaciones.Image = ((System.Drawing.Image)(resources.GetObject("_tsddbNotificaciones.Image")));
			this._tsddbNotificaciones.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsddbNotificaciones.Name = "_tsddbNotificaciones";
			this._tsddbNotificaciones.Size = new System.Drawing.Size(139, 20);
			this._tsddbNotificaciones.Text = "_NOTIFICACIONES_";
			// 
			// NotificacionesPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._statusBar);
			this.Name = "NotificacionesPanel";
			this.Size = new System.Drawing.Size(483, 22);
			this._statusBar.ResumeLayout(false);
			this._statusBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.StatusStrip _statusBar;
		private System.Windows.Forms.ToolStripDropDownButton _tsddbUpdates;
		private System.Windows.Forms.ToolStripDropDownButton _tsddbNotificaciones;
	}
}
