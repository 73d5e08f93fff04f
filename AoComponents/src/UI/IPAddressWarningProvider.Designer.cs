using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AoComponents.UI
{
    partial class IPAddressWarningProvider
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox _imgSubnet;
        private Label _lbPrivateRangeWarning;
        private PictureBox _imgPrivateRange;
        private Label _lbSubnetWarning;

        /// <summary>
        /// Releases the resources used by the control
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            _lbPrivateRangeWarning = new Label();
            _imgPrivateRange = new PictureBox();
            _imgSubnet = new PictureBox();
            _lbSubnetWarning = new Label();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_imgPrivateRange).BeginInit();
            ((ISupportInitialize)_imgSubnet).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 388F));
            tableLayoutPanel1.Controls.Add(_lbPrivateRangeWarning, 1, 1);
            tableLayoutPanel1.Controls.Add(_imgPrivateRange, 0, 1);
            tableLayoutPanel1.Controls.Add(_imgSubnet, 0, 0);
            tableLayoutPanel1.Controls.Add(_lbSubnetWarning, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(452, 80);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _lbPrivateRangeWarning
            // 
            _lbPrivateRangeWarning.Anchor = AnchorStyles.Left;
            _lbPrivateRangeWarning.AutoSize = true;
            _lbPrivateRangeWarning.Location = new Point(27, 43);
            _lbPrivateRangeWarning.Name = "_lbPrivateRangeWarning";
            _lbPrivateRangeWarning.Size = new Size(187, 13);
            _lbPrivateRangeWarning.TabIndex = 3;
            _lbPrivateRangeWarning.Text = "_IP_IS_NOT_IN_PRIVATE_RANGE_";
            // 
            // _imgPrivateRange
            // 
            _imgPrivateRange.Anchor = AnchorStyles.Left;
            _imgPrivateRange.Image = Resources.warning;
            _imgPrivateRange.Location = new Point(3, 41);
            _imgPrivateRange.Name = "_imgPrivateRange";
            _imgPrivateRange.Size = new Size(18, 16);
            _imgPrivateRange.SizeMode = PictureBoxSizeMode.CenterImage;
            _imgPrivateRange.TabIndex = 2;
            _imgPrivateRange.TabStop = false;
            // 
            // _imgSubnet
            // 
            _imgSubnet.Anchor = AnchorStyles.Left;
            _imgSubnet.Image = Resources.warning;
            _imgSubnet.Location = new Point(3, 3);
            _imgSubnet.Name = "_imgSubnet";
            _imgSubnet.Size = new Size(18, 19);
            _imgSubnet.SizeMode = PictureBoxSizeMode.CenterImage;
            _imgSubnet.TabIndex = 0;
            _imgSubnet.TabStop = false;
            // 
            // _lbSubnetWarning
            // 
            _lbSubnetWarning.Anchor = AnchorStyles.Left;
            _lbSubnetWarning.AutoSize = true;
            _lbSubnetWarning.Location = new Point(27, 6);
            _lbSubnetWarning.Name = "_lbSubnetWarning";
            _lbSubnetWarning.Size = new Size(258, 13);
            _lbSubnetWarning.TabIndex = 1;
            _lbSubnetWarning.Text = "_IP_IS_NOT_IN_SAME_SUBNET_THAN_THIS_PC";
            // 
            // IPAddressWarningProvider
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "IPAddressWarningProvider";
            Size = new Size(452, 80);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)_imgPrivateRange).EndInit();
            ((ISupportInitialize)_imgSubnet).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
