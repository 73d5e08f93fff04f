namespace AoComponents.Views.ListaDispositivos.Details
{
    partial class InputOutputModuloView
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
            this._listReasons = new System.Windows.Forms.ListBox();
            this._lbModulo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _listReasons
            // 
            this._listReasons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listReasons.FormattingEnabled = true;
            this._listReasons.Items.AddRange(new object[] {
            "1 - cansino 20",
            "4 - Sensor proto-io"});
            this._listReasons.Location = new System.Drawing.Point(4, 34);
            this._listReasons.Name = "_listReasons";
            this._listReasons.Size = new System.Drawing.Size(150, 82);
            this._listReasons.TabIndex = 4;
            // 
            // _lbModulo
            // 
            this._lbModulo.Dock = System.Windows.Forms.DockStyle.Top;
            this._lbModulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbModulo.Location = new System.Drawing.Point(0, 0);
            this._lbModulo.Name = "_lbModulo";
            this._lbModulo.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this._lbModulo.Size = new System.Drawing.Size(158, 26);
            this._lbModulo.TabIndex = 3;
            this._lbModulo.Text = "Módulo 1";
            // 
            // InputOutputModuloView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._listReasons);
            this.Controls.Add(this._lbModulo);
            this.Name = "InputOutputModuloView";
            this.Size = new System.Drawing.Size(158, 123);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox _listReasons;
        private System.Windows.Forms.Label _lbModulo;
    }
}
