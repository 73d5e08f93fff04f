namespace DorteVik
{
    partial class GroupListView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this._cboxTiposAgrupacion = new System.Windows.Forms.ComboBox();
            this._listaItems = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _cboxTiposAgrupacion
            // 
            this._cboxTiposAgrupacion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cboxTiposAgrupacion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxTiposAgrupacion.FormattingEnabled = true;
            this._cboxTiposAgrupacion.Location = new System.Drawing.Point(5, 3);
            this._cboxTiposAgrupacion.Name = "_cboxTiposAgrupacion";
            this._cboxTiposAgrupacion.Size = new System.Drawing.Size(202, 21);
            this._cboxTiposAgrupacion.TabIndex = 20;
            this._cboxTiposAgrupacion.SelectedValueChanged += new System.EventHandler(this._cboxTiposAgrupacion_SelectedValueChanged);
            // 
            // _listaItems
            // 
            this._listaItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listaItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._listaItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listaItems.Location = new System.Drawing.Point(4, 30);
            this._listaItems.Name = "_listaItems";
            this._listaItems.Size = new System.Drawing.Size(203, 158);
            this._listaItems.TabIndex = 19;
            this._listaItems.UseCompatibleStateImageBehavior = false;
            this._listaItems.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 177;
            // 
            // GroupListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cboxTiposAgrupacion);
            this.Controls.Add(this._listaItems);
            this.Name = "GroupListView";
            this.Size = new System.Drawing.Size(210, 191);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _cboxTiposAgrupacion;
        private System.Windows.Forms.ListView _listaItems;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
