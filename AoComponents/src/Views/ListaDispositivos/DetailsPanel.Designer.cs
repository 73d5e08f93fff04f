namespace AoComponents.Views.ListaDispositivos
{
	using System.Windows.Forms;

	partial class DetailsPanel
	{
		/// <summary> 
		/// Variable del diseñador requerida.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Limpiar los recursos que se estén usando.
		/// </summary>
		/// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Código generado por el Diseñador de componentes

		/// <summary> 
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido de este método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this._groupBox = new System.Windows.Forms.GroupBox();
			this._innerPanel = new System.Windows.Forms.Panel();
			this._groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _groupBox
			// 
			this._groupBox.Controls.Add(this._innerPanel);
			this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._groupBox.Location = new System.Drawing.Point(0, 0);
			this._groupBox.Name = "_groupBox";
			this._groupBox.Size = new System.Drawing.Size(154, 342);
			this._groupBox.TabIndex = 11;
			this._groupBox.TabStop = false;
			this._groupBox.Text = "Detalles";
			// 
			// _innerPanel
			// 
			this._innerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._innerPanel.Location = new System.Drawing.Point(3, 16);
			this._innerPanel.Name = "_innerPanel";
			this._innerPanel.Size = new System.Drawing.Size(148, 323);
			this._innerPanel.TabIndex = 0;
			// 
			// DetailsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._groupBox);
			this.Name = "DetailsPanel";
			this.Size = new System.Drawing.Size(154, 342);
			this._groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		GroupBox _groupBox;
		Panel _innerPanel;
	}
}
