namespace DorteVik
{
    partial class DayOfWeekPicker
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
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._chk5 = new System.Windows.Forms.CheckBox();
            this._chk6 = new System.Windows.Forms.CheckBox();
            this._chk7 = new System.Windows.Forms.CheckBox();
            this._chk4 = new System.Windows.Forms.CheckBox();
            this._chk1 = new System.Windows.Forms.CheckBox();
            this._chk2 = new System.Windows.Forms.CheckBox();
            this._chk3 = new System.Windows.Forms.CheckBox();
            this._ttip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel1.Controls.Add(this._chk5, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this._chk6, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this._chk7, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this._chk4, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this._chk1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._chk2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._chk3, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(180, 50);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _chk5
            // 
            this._chk5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._chk5.AutoSize = true;
            this._chk5.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._chk5.Location = new System.Drawing.Point(103, 9);
            this._chk5.Name = "_chk5";
            this._chk5.Size = new System.Drawing.Size(18, 31);
            this._chk5.TabIndex = 7;
            this._chk5.Text = "V";
            this._chk5.UseVisualStyleBackColor = true;
            this._chk5.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _chk6
            // 
            this._chk6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._chk6.AutoSize = true;
            this._chk6.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._chk6.Location = new System.Drawing.Point(128, 9);
            this._chk6.Name = "_chk6";
            this._chk6.Size = new System.Drawing.Size(18, 31);
            this._chk6.TabIndex = 6;
            this._chk6.Text = "S";
            this._chk6.UseVisualStyleBackColor = true;
            this._chk6.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _chk7
            // 
            this._chk7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._chk7.AutoSize = true;
            this._chk7.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._chk7.Location = new System.Drawing.Point(155, 9);
            this._chk7.Name = "_chk7";
            this._chk7.Size = new System.Drawing.Size(19, 31);
            this._chk7.TabIndex = 5;
            this._chk7.Text = "D";
            this._chk7.UseVisualStyleBackColor = true;
            this._chk7.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _chk4
            // 
            this._chk4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._chk4.AutoSize = true;
            this._chk4.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._chk4.Location = new System.Drawing.Point(79, 9);
            this._chk4.Name = "_chk4";
            this._chk4.Size = new System.Drawing.Size(16, 31);
            this._chk4.TabIndex = 4;
            this._chk4.Text = "J";
            this._chk4.UseVisualStyleBackColor = true;
            this._chk4.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _chk1
            // 
            this._chk1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._chk1.AutoSize = true;
            this._chk1.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._chk1.Location = new System.Drawing.Point(4, 9);
            this._chk1.Name = "_chk1";
            this._chk1.Size = new System.Drawing.Size(17, 31);
            this._chk1.TabIndex = 3;
            this._chk1.Text = "L";
            this._chk1.UseVisualStyleBackColor = true;
            this._chk1.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _chk2
            // 
            this._chk2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._chk2.AutoSize = true;
            this._chk2.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._chk2.Location = new System.Drawing.Point(28, 9);
            this._chk2.Name = "_chk2";
            this._chk2.Size = new System.Drawing.Size(19, 31);
            this._chk2.TabIndex = 2;
            this._chk2.Text = "M";
            this._chk2.UseVisualStyleBackColor = true;
            this._chk2.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // _chk3
            // 
            this._chk3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._chk3.AutoSize = true;
            this._chk3.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._chk3.Location = new System.Drawing.Point(53, 9);
            this._chk3.Name = "_chk3";
            this._chk3.Size = new System.Drawing.Size(18, 31);
            this._chk3.TabIndex = 1;
            this._chk3.Text = "X";
            this._chk3.UseVisualStyleBackColor = true;
            this._chk3.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // DayOfWeekPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(150, 50);
            this.Name = "DayOfWeekPicker";
            this.Size = new System.Drawing.Size(180, 50);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox _chk5;
        private System.Windows.Forms.CheckBox _chk6;
        private System.Windows.Forms.CheckBox _chk7;
        private System.Windows.Forms.CheckBox _chk4;
        private System.Windows.Forms.CheckBox _chk1;
        private System.Windows.Forms.CheckBox _chk2;
        private System.Windows.Forms.CheckBox _chk3;
        private System.Windows.Forms.ToolTip _ttip;
    }
}
