using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    partial class AnnouncementChime : UserControl
    {
        private GroupBox _gbox;
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _btPrev;
        private Button _btPost;
        private Label _lbPrevName;
        private Label _lbPostName;
        private CheckBox _chkPrevio;
        private CheckBox _chkPost;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this._gbox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._btPrev = new System.Windows.Forms.Button();
            this._btPost = new System.Windows.Forms.Button();
            this._lbPrevName = new System.Windows.Forms.Label();
            this._lbPostName = new System.Windows.Forms.Label();
            this._chkPrevio = new System.Windows.Forms.CheckBox();
            this._chkPost = new System.Windows.Forms.CheckBox();
            this._gbox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbox
            // 
            this._gbox.Controls.Add(this.tableLayoutPanel1);
            this._gbox.Location = new System.Drawing.Point(3, 3);
            this._gbox.Name = "_gbox";
            this._gbox.Size = new System.Drawing.Size(378, 72);
            this._gbox.TabIndex = 37;
            this._gbox.TabStop = false;
            this._gbox.Text = "_SONIDO_PREVIO_Y_CIERRE_MENSAJES_";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._btPrev, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._btPost, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbPostName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._chkPrevio, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._chkPost, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._lbPrevName, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(372, 53);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _btPrev
            // 
            this._btPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._btPrev.Location = new System.Drawing.Point(269, 3);
            this._btPrev.Name = "_btPrev";
            this._btPrev.Size = new System.Drawing.Size(100, 20);
            this._btPrev.TabIndex = 1;
            this._btPrev.Text = "_EXPLORAR_";
            this._btPrev.UseVisualStyleBackColor = true;
            // 
            // _btPost
            // 
            this._btPost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._btPost.Location = new System.Drawing.Point(269, 29);
            this._btPost.Name = "_btPost";
            this._btPost.Size = new System.Drawing.Size(100, 21);
            this._btPost.TabIndex = 2;
            this._btPost.Text = "_EXPLORAR_";
            this._btPost.UseVisualStyleBackColor = true;
            // 
            // _lbPrevName
            // 
            this._lbPrevName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbPrevName.AutoEllipsis = true;
            this._lbPrevName.Location = new System.Drawing.Point(94, 5);
            this._lbPrevName.Margin = new System.Windows.Forms.Padding(3, 0, 6, 0);
            this._lbPrevName.Name = "_lbPrevName";
            this._lbPrevName.Size = new System.Drawing.Size(166, 15);
            this._lbPrevName.TabIndex = 5;
            this._lbPrevName.Text = "A long audio name with some funny messages";
            // 
            // _lbPostName
            // 
            this._lbPostName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lbPostName.AutoEllipsis = true;
            this._lbPostName.Location = new System.Drawing.Point(94, 33);
            this._lbPostName.Margin = new System.Windows.Forms.Padding(3, 0, 6, 0);
            this._lbPostName.Name = "_lbPostName";
            this._lbPostName.Size = new System.Drawing.Size(166, 13);
            this._lbPostName.TabIndex = 6;
            this._lbPostName.Text = "A long audio name with some funny messages";
            // 
            // _chkPrevio
            // 
            this._chkPrevio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._chkPrevio.AutoSize = true;
            this._chkPrevio.Location = new System.Drawing.Point(10, 4);
            this._chkPrevio.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._chkPrevio.Name = "_chkPrevio";
            this._chkPrevio.Size = new System.Drawing.Size(78, 17);
            this._chkPrevio.TabIndex = 7;
            this._chkPrevio.Text = "_PREVIO_";
            this._chkPrevio.UseVisualStyleBackColor = true;
            // 
            // _chkPost
            // 
            this._chkPost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._chkPost.AutoSize = true;
            this._chkPost.Location = new System.Drawing.Point(10, 31);
            this._chkPost.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._chkPost.Name = "_chkPost";
            this._chkPost.Size = new System.Drawing.Size(78, 17);
            this._chkPost.TabIndex = 8;
            this._chkPost.Text = "_CIERRE_";
            this._chkPost.UseVisualStyleBackColor = true;
            // 
            // AnnouncementChime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._gbox);
            this.Name = "AnnouncementChime";
            this.Size = new System.Drawing.Size(384, 78);
            this._gbox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
