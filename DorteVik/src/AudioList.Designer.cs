namespace DorteVik
{
    partial class AudioList
    {
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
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
            this._lista = new DorteVik.AoListView();
            this._colTexto = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _lista
            // 
            this._lista.AllowDrop = true;
            this._lista.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colTexto});
            this._lista.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lista.FullRowSelect = true;
            this._lista.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._lista.Location = new System.Drawing.Point(0, 0);
            this._lista.Name = "_lista";
            this._lista.OwnerDraw = true;
            this._lista.ShowItemToolTips = true;
            this._lista.Size = new System.Drawing.Size(299, 212);
            this._lista.TabIndex = 0;
            this._lista.UseCompatibleStateImageBehavior = false;
            this._lista.View = System.Windows.Forms.View.Details;
            this._lista.Scroll += new System.Windows.Forms.ScrollEventHandler(this._lista_Scroll);
            this._lista.Paint += new System.Windows.Forms.PaintEventHandler(this._lista_Paint);
            this._lista.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this._lista_DrawItem);
            this._lista.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this._lista_DrawSubItem);
            this._lista.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this._lista_ItemDrag);
            this._lista.DragDrop += new System.Windows.Forms.DragEventHandler(this._lista_DragDrop);
            this._lista.DragOver += new System.Windows.Forms.DragEventHandler(this._lista_DragOver);
            // 
            // _colTexto
            // 
            this._colTexto.Width = 82;
            // 
            // AudioList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lista);
            this.Name = "AudioList";
            this.Size = new System.Drawing.Size(299, 212);
            this.ResumeLayout(false);

        }

        #endregion

        private AoListView _lista;
        private System.Windows.Forms.ColumnHeader _colTexto;
    }
}
