namespace AoComponents.Views
{
    partial class DirectoriosRemotosView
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._folderList = new System.Windows.Forms.ListView();
            this._btCancel = new System.Windows.Forms.Button();
            this._btCreateFolder = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._categoryFilter = new System.Windows.Forms.ComboBox();
            this._btUpdate = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _folderList
            // 
            this._folderList.HideSelection = false;
            this._folderList.Location = new System.Drawing.Point(12, 50);
            this._folderList.Name = "_folderList";
            this._folderList.Size = new System.Drawing.Size(318, 349);
            this._folderList.TabIndex = 0;
            this._folderList.UseCompatibleStateImageBehavior = false;
            this._folderList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._folderList_MouseDoubleClick);
            // 
            // _btCancel
            // 
            this._btCancel.Location = new System.Drawing.Point(240, 3);
            this._btCancel.Name = "_btCancel";
            this._btCancel.Size = new System.Drawing.Size(75, 23);
            this._btCancel.TabIndex = 1;
            this._btCancel.Text = "Cancelar";
            this._btCancel.UseVisualStyleBackColor = true;
            this._btCancel.Click += new System.EventHandler(this._btCancel_Click);
            // 
            // _btCreateFolder
            // 
            this._btCreateFolder.Location = new System.Drawing.Point(138, 3);
            this._btCreateFolder.Name = "_btCreateFolder";
            this._btCreateFolder.Size = new System.Drawing.Size(96, 23);
            this._btCreateFolder.TabIndex = 2;
            this._btCreateFolder.Text = "Nuevo Directorio";
            this._btCreateFolder.UseVisualStyleBackColor = true;
            this._btCreateFolder.Click += new System.EventHandler(this._btCreateFolder_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._btCancel);
            this.flowLayoutPanel1.Controls.Add(this._btCreateFolder);
            this.flowLayoutPanel1.Controls.Add(this._btUpdate);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 406);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(318, 31);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // _categoryFilter
            // 
            this._categoryFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._categoryFilter.FormattingEnabled = true;
            this._categoryFilter.Location = new System.Drawing.Point(12, 23);
            this._categoryFilter.Name = "_categoryFilter";
            this._categoryFilter.Size = new System.Drawing.Size(315, 21);
            this._categoryFilter.TabIndex = 5;
            this._categoryFilter.SelectedIndexChanged += new System.EventHandler(this._categoryFilter_SelectedIndexChanged);
            // 
            // _btUpdate
            // 
            this._btUpdate.Location = new System.Drawing.Point(36, 3);
            this._btUpdate.Name = "_btUpdate";
            this._btUpdate.Size = new System.Drawing.Size(96, 23);
            this._btUpdate.TabIndex = 3;
            this._btUpdate.Text = "refrescar lista";
            this._btUpdate.UseVisualStyleBackColor = true;
            this._btUpdate.Click += new System.EventHandler(this._btUpdate_Click);
            // 
            // DirectoriosRemotosView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btCancel;
            this.ClientSize = new System.Drawing.Size(349, 449);
            this.Controls.Add(this._categoryFilter);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._folderList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DirectoriosRemotosView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "DirectoriosRemotosView";
            this.Load += new System.EventHandler(this.DirectoriosRemotosView_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView _folderList;
        private System.Windows.Forms.Button _btCancel;
        private System.Windows.Forms.Button _btCreateFolder;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ComboBox _categoryFilter;
        private System.Windows.Forms.Button _btUpdate;
    }
}
