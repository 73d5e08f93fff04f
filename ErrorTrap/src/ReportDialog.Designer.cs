namespace ErrorTrap
{
    partial class ReportDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDialog));
            this._btCopyToClipboard = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._btClose = new System.Windows.Forms.Button();
            this._btContinueIfCan = new System.Windows.Forms.Button();
            this._lbInfo = new System.Windows.Forms.Label();
            this._btSaveReport = new System.Windows.Forms.Button();
            this._txErrorReport = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btCopyToClipboard
            // 
            resources.ApplyResources(this._btCopyToClipboard, "_btCopyToClipboard");
            this._btCopyToClipboard.Name = "_btCopyToClipboard";
            this._btCopyToClipboard.UseVisualStyleBackColor = true;
            this._btCopyToClipboard.Click += new System.EventHandler(this._btCopyToClipboard_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._btClose);
            this.flowLayoutPanel1.Controls.Add(this._btContinueIfCan);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _btClose
            // 
            resources.ApplyResources(this._btClose, "_btClose");
            this._btClose.Name = "_btClose";
            this._btClose.UseVisualStyleBackColor = true;
            this._btClose.Click += new System.EventHandler(this._btClose_Click);
            // 
            // _btContinueIfCan
            // 
            resources.ApplyResources(this._btContinueIfCan, "_btContinueIfCan");
            this._btContinueIfCan.Name = "_btContinueIfCan";
            this._btContinueIfCan.UseVisualStyleBackColor = true;
            this._btContinueIfCan.Click += new System.EventHandler(this._btContinueIfCan_Click);
            // 
            // _lbInfo
            // 
            resources.ApplyResources(this._lbInfo, "_lbInfo");
            this._lbInfo.Name = "_lbInfo";
            // 
            // _btSaveReport
            // 
            resources.ApplyResources(this._btSaveReport, "_btSaveReport");
            this._btSaveReport.Name = "_btSaveReport";
            this._btSaveReport.UseVisualStyleBackColor = true;
            this._btSaveReport.Click += new System.EventHandler(this._btSaveReport_Click);
            // 
            // _txErrorReport
            // 
            resources.ApplyResources(this._txErrorReport, "_txErrorReport");
            this._txErrorReport.Name = "_txErrorReport";
            this._txErrorReport.ReadOnly = true;
            // 
            // ReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btCopyToClipboard);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._lbInfo);
            this.Controls.Add(this._btSaveReport);
            this.Controls.Add(this._txErrorReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.this_FormClosing);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _btCopyToClipboard;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _btClose;
        private System.Windows.Forms.Button _btContinueIfCan;
        private System.Windows.Forms.Label _lbInfo;
        private System.Windows.Forms.Button _btSaveReport;
        private System.Windows.Forms.TextBox _txErrorReport;
    }
}
