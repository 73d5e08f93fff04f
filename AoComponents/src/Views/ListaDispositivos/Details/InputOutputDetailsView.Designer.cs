namespace AoComponents.Views.ListaDispositivos.Details {
    partial class InputOutputDetailsView {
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputOutputDetailsView));
            this._stackModules = new TelveRel.Winforms.StackPanel();
            this._lbNoRelaysActivated = new System.Windows.Forms.Label();
            this._ioModule0 = new AoComponents.Views.ListaDispositivos.Details.InputOutputModuloView();
            this._ioModule1 = new AoComponents.Views.ListaDispositivos.Details.InputOutputModuloView();
            this._ioModule2 = new AoComponents.Views.ListaDispositivos.Details.InputOutputModuloView();
            this._ioModule3 = new AoComponents.Views.ListaDispositivos.Details.InputOutputModuloView();
            this._stackModules.SuspendLayout();
            this.SuspendLayout();
            // 
            // _stackModules
            // 
            this._stackModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._stackModules.Controls.Add(this._lbNoRelaysActivated);
            this._stackModules.Controls.Add(this._ioModule0);
            this._stackModules.Controls.Add(this._ioModule1);
            this._stackModules.Controls.Add(this._ioModule2);
            this._stackModules.Controls.Add(this._ioModule3);
            this._stackModules.Location = new System.Drawing.Point(3, 3);
            this._stackModules.Name = "_stackModules";
            this._stackModules.Size = new System.Drawing.Size(174, 354);
            this._stackModules.TabIndex = 0;
            // 
            // _lbNoRelaysActivated
            // 
            this._lbNoRelaysActivated.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbNoRelaysActivated.AutoSize = true;
            this._lbNoRelaysActivated.Location = new System.Drawing.Point(3, 0);
            this._lbNoRelaysActivated.Name = "_lbNoRelaysActivated";
            this._lbNoRelaysActivated.Size = new System.Drawing.Size(156, 13);
            this._lbNoRelaysActivated.TabIndex = 4;
            this._lbNoRelaysActivated.Text = "_NO_HAY_RELES_ACTIVOS_";
            // 
            // _ioModule0
            // 
            this._ioModule0.Errors = ((System.Collections.Generic.IDictionary<string, string[]>)(resources.GetObject("_ioModule0.Errors")));
            this._ioModule0.Location = new System.Drawing.Point(3, 16);
            this._ioModule0.ModuloIndex = 1;
            this._ioModule0.Name = "_ioModule0";
            this._ioModule0.Size = new System.Drawing.Size(156, 123);
            this._ioModule0.TabIndex = 3;
            // 
            // _ioModule1
            // 
            this._ioModule1.Errors = ((System.Collections.Generic.IDictionary<string, string[]>)(resources.GetObject("_ioModule1.Errors")));
            this._ioModule1.Location = new System.Drawing.Point(3, 145);
            this._ioModule1.ModuloIndex = 2;
            this._ioModule1.Name = "_ioModule1";
            this._ioModule1.Size = new System.Drawing.Size(156, 123);
            this._ioModule1.TabIndex = 2;
            // 
            // _ioModule2
            // 
            this._ioModule2.Errors = ((System.Collections.Generic.IDictionary<string, string[]>)(resources.GetObject("_ioModule2.Errors")));
            this._ioModule2.Location = new System.Drawing.Point(3, 274);
            this._ioModule2.ModuloIndex = 3;
            this._ioModule2.Name = "_ioModule2";
            this._ioModule2.Size = new System.Drawing.Size(156, 123);
            this._ioModule2.TabIndex = 1;
            // 
            // _ioModule3
            // 
            this._ioModule3.Errors = ((System.Collections.Generic.IDictionary<string, string[]>)(resources.GetObject("_ioModule3.Errors")));
            this._ioModule3.Location = new System.Drawing.Point(3, 403);
            this._ioModule3.ModuloIndex = 4;
            this._ioModule3.Name = "_ioModule3";
            this._ioModule3.Size = new System.Drawing.Size(156, 123);
            this._ioModule3.TabIndex = 0;
            // 
            // InputOutputDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._stackModules);
            this.Name = "InputOutputDetailsView";
            this.Size = new System.Drawing.Size(180, 357);
            this._stackModules.ResumeLayout(false);
            this._stackModules.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TelveRel.Winforms.StackPanel _stackModules;
        private InputOutputModuloView _ioModule3;
        private InputOutputModuloView _ioModule0;
        private InputOutputModuloView _ioModule1;
        private InputOutputModuloView _ioModule2;
        private System.Windows.Forms.Label _lbNoRelaysActivated;
    }
}
