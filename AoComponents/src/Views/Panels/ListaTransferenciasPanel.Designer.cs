namespace AoComponents.Views.Panels {
    partial class ListaTransferenciasPanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            _btLimpiar = new System.Windows.Forms.Button();
            _stackPanel = new TelveRel.Winforms.StackPanel();
            SuspendLayout();
            // 
            // _btLimpiar
            // 
            _btLimpiar.Dock = System.Windows.Forms.DockStyle.Bottom;
            _btLimpiar.Location = new System.Drawing.Point(0, 420);
            _btLimpiar.Name = "_btLimpiar";
            _btLimpiar.Size = new System.Drawing.Size(360, 23);
            _btLimpiar.TabIndex = 0;
            _btLimpiar.Text = "Limpiar";
            _btLimpiar.UseVisualStyleBackColor = true;
            _btLimpiar.Click += new System.EventHandler(_btLimpiar_Click);
            // 
            // _stackPanel
            // 
            _stackPanel.Anchor =  System.Windows.Forms.AnchorStyles.Top |  System.Windows.Forms.AnchorStyles.Bottom |  System.Windows.Forms.AnchorStyles.Left |  System.Windows.Forms.AnchorStyles.Right;
            _stackPanel.Location = new System.Drawing.Point(6, 3);
            _stackPanel.Name = "_stackPanel";
            _stackPanel.Size = new System.Drawing.Size(351, 411);
            _stackPanel.TabIndex = 2;
            // 
            // ListaTransferenciasPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Controls.Add(_btLimpiar);
            Controls.Add(_stackPanel);
            MaximumSize = new System.Drawing.Size(1024, 1024);
            MinimumSize = new System.Drawing.Size(200, 400);
            Name = "ListaTransferenciasPanel";
            Size = new System.Drawing.Size(360, 443);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button _btLimpiar;
        private TelveRel.Winforms.StackPanel _stackPanel;
    }
}
