namespace AoComponents.UI
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class CheckBoxOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private FlowLayoutPanel _flow;
        private RadioButton _radioTrue;
        private Label _taco;
        private RadioButton _radioFalse;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._flow = new FlowLayoutPanel();
            _radioTrue = new RadioButton();
            _taco = new Label();
            _radioFalse = new RadioButton();
            _flow.SuspendLayout();
            SuspendLayout();
            _flow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _flow.AutoSize = true;
            _flow.Controls.Add(_radioTrue);
            _flow.Controls.Add(_taco);
            _flow.Controls.Add(_radioFalse);
            _flow.Location = new System.Drawing.Point(0, 0);
            _flow.Name = "_flow";
            _flow.Size = new System.Drawing.Size(261, 24);
            _flow.TabIndex = 1;
            _radioTrue.AutoSize = true;
            _radioTrue.Checked = true;
            _radioTrue.Location = new System.Drawing.Point(3, 3);
            _radioTrue.Name = "_radioTrue";
            _radioTrue.Size = new System.Drawing.Size(85, 17);
            _radioTrue.TabIndex = 0;
            _radioTrue.TabStop = true;
            _radioTrue.Text = "radioButton1";
            _radioTrue.UseVisualStyleBackColor = true;
            _radioTrue.CheckedChanged += _radioTrue_CheckedChanged;
            _taco.Location = new System.Drawing.Point(94, 0);
            _taco.Name = "_taco";
            _taco.Size = new System.Drawing.Size(19, 23);
            _taco.TabIndex = 2;
            _radioFalse.AutoSize = true;
            _radioFalse.Location = new System.Drawing.Point(119, 3);
            _radioFalse.Name = "_radioFalse";
            _radioFalse.Size = new System.Drawing.Size(85, 17);
            _radioFalse.TabIndex = 1;
            _radioFalse.Text = "radioButton2";
            _radioFalse.UseVisualStyleBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_flow);
            Name = "CheckBoxOptions";
            Size = new System.Drawing.Size(261, 24);
            _flow.ResumeLayout(false);
            _flow.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
