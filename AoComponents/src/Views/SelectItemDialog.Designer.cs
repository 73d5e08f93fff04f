using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;


namespace AoComponents.Views
{
   public class SelectItemDialog : DialogBase
   {

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Button _btCancelar;
      private System.Windows.Forms.Button _btAceptar;
      private System.Windows.Forms.ListBox _itemList;

      #region Propierties

      public string Title
      {
         get { return this.Text; }
         set { this.Text = value; }
      }

      public System.Collections.IList Items
      {
         get
         {
            return _itemList.DataSource as System.Collections.IList;
         }
         set
         {
            this._itemList.DataSource = value;
         }
      }



      public object SelectedItem { get; private set; }

      #endregion Propierties

      public SelectItemDialog()
      {
         this.InitializeComponent();

      }

      private void _itemList_DoubleClick(object sender, EventArgs e)
      {
         this.DialogResult = DialogResult.OK;
         this.SelectedItem = this._itemList.SelectedItem;

         this.Close();
      }

      private void _btAceptar_Click(object sender, EventArgs e)
      {
         this.DialogResult = DialogResult.OK;
         this.SelectedItem = this._itemList.SelectedItem;

         this.Close();
      }

      private void _btCancelar_Click(object sender, EventArgs e)
      {
         this.DialogResult = DialogResult.Cancel;
         this.SelectedItem = null;
         this.Close();
      }

      protected override void LoadCultureResources()
      {
         base.LoadCultureResources();

         this._btAceptar.Text = this.ResourceManager.GetString("common.aceptar");
         this._btCancelar.Text = this.ResourceManager.GetString("common.cancelar");
      }


      #region Dispose

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }


      #endregion Dispose

      #region InitializeComponent

      private void InitializeComponent()
      {
         this._btCancelar = new System.Windows.Forms.Button();
         this._btAceptar = new System.Windows.Forms.Button();
         this._itemList = new System.Windows.Forms.ListBox();
         this.SuspendLayout();
         // 
         // _btCancelar
         // 
         this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this._btCancelar.Location = new System.Drawing.Point(204, 322);
         this._btCancelar.Name = "_btCancelar";
         this._btCancelar.Size = new System.Drawing.Size(75, 23);
         this._btCancelar.TabIndex = 0;
         this._btCancelar.Text = "button1";
         this._btCancelar.UseVisualStyleBackColor = true;
         this._btCancelar.Click += new System.EventHandler(this._btCancelar_Click);
         // 
         // _btAceptar
         // 
         this._btAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._btAceptar.Location = new System.Drawing.Point(123, 322);
         this._btAceptar.Name = "_btAceptar";
         this._btAceptar.Size = new System.Drawing.Size(75, 23);
         this._btAceptar.TabIndex = 1;
         this._btAceptar.Text = "button2";
         this._btAceptar.UseVisualStyleBackColor = true;
         this._btAceptar.Click += new System.EventHandler(this._btAceptar_Click);
         // 
         // _itemList
         // 
         this._itemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this._itemList.FormattingEnabled = true;
         this._itemList.Location = new System.Drawing.Point(12, 12);
         this._itemList.Name = "_itemList";
         this._itemList.Size = new System.Drawing.Size(267, 303);
         this._itemList.TabIndex = 2;
         this._itemList.DoubleClick += new System.EventHandler(this._itemList_DoubleClick);
         // 
         // SelectItemDialog
         // 
         this.AcceptButton = this._btAceptar;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this._btCancelar;
         this.ClientSize = new System.Drawing.Size(291, 357);
         this.Controls.Add(this._itemList);
         this.Controls.Add(this._btAceptar);
         this.Controls.Add(this._btCancelar);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name = "SelectItemDialog";
         this.Text = "SelectItemDialog";
         this.ResumeLayout(false);

      }

      #endregion InitializeComponent

   }
}
