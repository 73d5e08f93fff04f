namespace AoComponents.Views.AsistenteGeneradorSip
{
  partial class AsistenteGeneradorSipDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private AoComponents.UI.ReadonlyGridView _devicesGridView;
    private System.Windows.Forms.DataGridViewCheckBoxColumn _colSelected;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colName;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colExtension;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colRelays;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colVolume;
    private System.Windows.Forms.Button _btCancel;
    private System.Windows.Forms.Button _btOk;
    private System.Windows.Forms.GroupBox _gboxDetails;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Label _lbExtension;
    private System.Windows.Forms.TextBox _txName;
    private System.Windows.Forms.Label _lbReles;
    private System.Windows.Forms.CheckedListBox _chkListRelays;
    private System.Windows.Forms.Label _lbVolumen;
    private System.Windows.Forms.NumericUpDown _nudVolume;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label _lbInfo;
    private UI.Prefabs.SipServerDhcpWarning _sipDhcpWarning;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsistenteGeneradorSipDialog));
			this._devicesGridView = new AoComponents.UI.ReadonlyGridView();
			this._colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colExtension = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colRelays = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colVolume = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._btCancel = new System.Windows.Forms.Button();
			this._btOk = new System.Windows.Forms.Button();
			this._gboxDetails = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this._lbExtension = new System.Windows.Forms.Label();
			this._txName = new System.Windows.Forms.TextBox();
			this._lbReles = new System.Windows.Forms.Label();
			this._chkListRelays = new System.Windows.Forms.CheckedListBox();
			this._lbVolumen = new System.Windows.Forms.Label();
			this._nudVolume = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._lbInfo = new System.Windows.Forms.Label();
			this._sipDhcpWarning = new AoComponents.UI.Prefabs.SipServerDhcpWarning();
			((System.ComponentModel.ISupportInitialize)(this._devicesGridView)).BeginInit();
			this._gboxDetails.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudVolume)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _devicesGridView
			// 
			this._devicesGridView.AllowUserToAddRows = false;
			this._devicesGridView.AllowUserToDeleteRows = false;
			this._devicesGridView.AllowUserToResizeRows = false;
			this._devicesGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._devicesGridView.AutoGenerateColumns = false;
			this._devicesGridView.BackgroundColor = System.Drawing.SystemColors.Window;
			this._devicesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._devicesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colSelected,
            this._colName,
            this._colExtension,
            this._colRelays,
            this._colVolume});
			this._devicesGridView.DataSource = new object[0];
			this._devicesGridView.Items = new object[0];
			this._devicesGridView.Location = new System.Drawing.Point(3, 97);
			this._devicesGridView.Name = "_devicesGridView";
			this._devicesGridView.ReadOnly = true;
			this._devicesGridView.RowHeadersVisible = false;
			this._devicesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._devicesGridView.Size = new System.Drawing.Size(441, 338);
			this._devicesGridView.TabIndex = 0;
			this._devicesGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._devicesGridView_CellClick);
			this._devicesGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._devicesGridView_CellFormatting);
			this._devicesGridView.SelectionChanged += new System.EventHandler(this._devicesGridView_SelectionChanged);
			// 
			// _colSelected
			// 
			this._colSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this._colSelected.DataPropertyName = "Selected";
			this._colSelected.HeaderText = "Aplicar";
			this._colSelected.Name = "_colSelected";
			this._colSelected.ReadOnly = true;
			this._colSelected.Width = 45;
			// 
			// _colName
			// 
			this._colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this._colName.DataPropertyName = "Name";
			this._colName.HeaderText = "Dispositivo";
			this._colName.Name = "_colName";
			this._colName.ReadOnly = true;
			this._colName.Width = 83;
			// 
			// _colExtension
			// 
			this._colExtension.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colExtension.DataPropertyName = "Extension";
			this._colExtension.HeaderText = "Extension";
			this._colExtension.Name = "_colExtension";
			this._colExtension.ReadOnly = true;
			// 
			// _colRelays
			// 
			this._colRelays.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colRelays.DataPropertyName = "RelaysDescription";
			this._colRelays.HeaderText = "Relés";
			this._colRelays.Name = "_colRelays";
			this._colRelays.ReadOnly = true;
			this._colRelays.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this._colRelays.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// _colVolume
			// 
			this._colVolume.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this._colVolume.DataPropertyName = "Volume";
			this._colVolume.HeaderText = "Volumen";
			this._colVolume.Name = "_colVolume";
			this._colVolume.ReadOnly = true;
			this._colVolume.Width = 73;
			// 
			// _btCancel
			// 
			this._btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btCancel.Location = new System.Drawing.Point(611, 456);
			this._btCancel.Name = "_btCancel";
			this._btCancel.Size = new System.Drawing.Size(75, 23);
			this._btCancel.TabIndex = 3;
			this._btCancel.Text = "Cancelar";
			this._btCancel.UseVisualStyleBackColor = true;
			// 
			// _btOk
			// 
			this._btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btOk.Location = new System.Drawing.Point(530, 456);
			this._btOk.Name = "_btOk";
			this._btOk.Size = new System.Drawing.Size(75, 23);
			this._btOk.TabIndex = 3;
			this._btOk.Text = "OK";
			this._btOk.UseVisualStyleBackColor = true;
			this._btOk.Click += new System.EventHandler(this._btOk_Click);
			// 
			// _gboxDetails
			// 
			this._gboxDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._gboxDetails.Controls.Add(this.tableLayoutPanel2);
			this._gboxDetails.Location = new System.Drawing.Point(450, 97);
			this._gboxDetails.Name = "_gboxDetails";
			this._gboxDetails.Size = new System.Drawing.Size(221, 338);
			this._gboxDetails.TabIndex = 4;
			this._gboxDetails.TabStop = false;
			this._gboxDetails.Text = "groupBox1";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this._lbExtension, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this._txName, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this._lbReles, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this._chkListRelays, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this._lbVolumen, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this._nudVolume, 0, 5);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 7;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(215, 319);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// _lbExtension
			// 
			this._lbExtension.AutoSize = true;
			this._lbExtension.Location = new System.Drawing.Point(3, 9);
			this._lbExtension.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
			this._lbExtension.Name = "_lbExtension";
			this._lbExtension.Size = new System.Drawing.Size(35, 13);
			this._lbExtension.TabIndex = 0;
			this._lbExtension.Text = "label1";
			// 
			// _txName
			// 
			this._txName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._txName.Location = new System.Drawing.Point(3, 28);
			this._txName.Name = "_txName";
			this._txName.Size = new System.Drawing.Size(209, 20);
			this._txName.TabIndex = 1;
			this._txName.TextChanged += new System.EventHandler(this._txName_TextChanged);
			// 
			// _lbReles
			// 
			this._lbReles.AutoSize = true;
			this._lbReles.Location = new System.Drawing.Point(3, 60);
			this._lbReles.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
			this._lbReles.Name = "_lbReles";
			this._lbReles.Size = new System.Drawing.Size(35, 13);
			this._lbReles.TabIndex = 0;
			this._lbReles.Text = "label1";
			// 
			// _chkListRelays
			// 
			this._chkListRelays.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._chkListRelays.CheckOnClick = true;
			this._chkListRelays.FormattingEnabled = true;
			this._chkListRelays.Location = new System.Drawing.Point(3, 79);
			this._chkListRelays.Name = "_chkListRelays";
			this._chkListRelays.Size = new System.Drawing.Size(209, 109);
			this._chkListRelays.TabIndex = 2;
			this._chkListRelays.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._chkListRelays_ItemCheck);
			// 
			// _lbVolumen
			// 
			this._lbVolumen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lbVolumen.AutoSize = true;
			this._lbVolumen.Location = new System.Drawing.Point(3, 200);
			this._lbVolumen.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
			this._lbVolumen.Name = "_lbVolumen";
			this._lbVolumen.Size = new System.Drawing.Size(209, 13);
			this._lbVolumen.TabIndex = 0;
			this._lbVolumen.Text = "label1";
			// 
			// _nudVolume
			// 
			this._nudVolume.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
			this._nudVolume.Location = new System.Drawing.Point(3, 219);
			this._nudVolume.Name = "_nudVolume";
			this._nudVolume.Size = new System.Drawing.Size(79, 20);
			this._nudVolume.TabIndex = 3;
			this._nudVolume.ValueChanged += new System.EventHandler(this._nudVolume_ValueChanged);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.32048F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.67952F));
			this.tableLayoutPanel1.Controls.Add(this._lbInfo, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._gboxDetails, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this._devicesGridView, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._sipDhcpWarning, 0, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(674, 438);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// _lbInfo
			// 
			this._lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lbInfo.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this._lbInfo, 2);
			this._lbInfo.ForeColor = System.Drawing.SystemColors.GrayText;
			this._lbInfo.Location = new System.Drawing.Point(3, 59);
			this._lbInfo.Margin = new System.Windows.Forms.Padding(3, 0, 3, 9);
			this._lbInfo.Name = "_lbInfo";
			this._lbInfo.Size = new System.Drawing.Size(668, 26);
			this._lbInfo.TabIndex = 6;
			this._lbInfo.Text = resources.GetString("_lbInfo.Text");
			// 
			// _sipDhcpWarning
			// 
			this._sipDhcpWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this._sipDhcpWarning, 2);
			this._sipDhcpWarning.Location = new System.Drawing.Point(3, 3);
			this._sipDhcpWarning.Name = "_sipDhcpWarning";
			this._sipDhcpWarning.Size = new System.Drawing.Size(668, 53);
			this._sipDhcpWarning.TabIndex = 7;
			// 
			// AsistenteGeneradorSipDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btCancel;
			this.ClientSize = new System.Drawing.Size(701, 491);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this._btOk);
			this.Controls.Add(this._btCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AsistenteGeneradorSipDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Asistente de creación de extensiones SIP para \'Gate\'";
			((System.ComponentModel.ISupportInitialize)(this._devicesGridView)).EndInit();
			this._gboxDetails.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudVolume)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}

    #endregion
  }
}
