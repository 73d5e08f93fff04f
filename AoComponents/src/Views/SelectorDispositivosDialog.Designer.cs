using System.Windows.Forms;

namespace AoComponents.Views
{
    partial class SelectorDispositivosDialog
    {
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _btCancelar;
        private Button _btAceptar;
        private ListBox _listaDispositivos;
        private System.ComponentModel.IContainer components;
       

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
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._btCancelar = new System.Windows.Forms.Button();
            this._btAceptar = new System.Windows.Forms.Button();
            this._listaDispositivos = new System.Windows.Forms.ListBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._btCancelar);
            this.flowLayoutPanel1.Controls.Add(this._btAceptar);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 309);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(252, 32);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // _btCancelar
            // 
            this._btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btCancelar.Location = new System.Drawing.Point(174, 3);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 0;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;
            this._btCancelar.Click += new System.EventHandler(this._btCancelar_Click);
            // 
            // _btAceptar
            // 
            this._btAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btAceptar.Location = new System.Drawing.Point(93, 3);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new System.Drawing.Size(75, 23);
            this._btAceptar.TabIndex = 1;
            this._btAceptar.Text = "_ACEPTAR_";
            this._btAceptar.UseVisualStyleBackColor = true;
            this._btAceptar.Click += new System.EventHandler(this._btAceptar_Click);
            // 
            // _listaDispositivos
            // 
            this._listaDispositivos.FormattingEnabled = true;
            this._listaDispositivos.Location = new System.Drawing.Point(12, 12);
            this._listaDispositivos.Name = "_listaDispositivos";
            this._listaDispositivos.Size = new System.Drawing.Size(228, 290);
            this._listaDispositivos.TabIndex = 1;
            this._listaDispositivos.SelectedValueChanged += new System.EventHandler(this._listaCanales_SelectedValueChanged);
            this._listaDispositivos.DoubleClick += new System.EventHandler(this._listaCanales_DoubleClick);
            // 
            // SelectorDispositivosDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 341);
            this.Controls.Add(this._listaDispositivos);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectorDispositivosDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "_SELECCIONAR_DISPOSITIVO_";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        #endregion
    }
}
