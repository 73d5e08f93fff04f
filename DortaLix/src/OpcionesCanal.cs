/*
 * Shows a fixed-size dialog with three check boxes and Accept/Cancel buttons. The caller sets
 * AutoInicio, ForzarDispositivos and Silencioso, shows the form, and reads them back once it
 * closes. Each property reads or writes its check box's Checked state directly, so the form keeps
 * no copy of its own. Captions come from the application's resource strings when the form is
 * built.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AoComponents.UI.Legacy;

namespace DortaLix
{
	/// <summary>
	/// Summary description for OpcionesCanal.
	/// </summary>
	public class OpcionesCanal : System.Windows.Forms.Form, ICulturizable
	{
		/// <summary>
		/// Variable del diseñador necesaria.
		/// </summary>
		private System.ComponentModel.Container components = null;

    #region "diseñador"

    private System.Windows.Forms.CheckBox _chkAutoinicio;
    private System.Windows.Forms.CheckBox _chkForzarDispositivos;
    private System.Windows.Forms.Button _btCancelar;
    private System.Windows.Forms.Button _btAceptar;
    private System.Windows.Forms.CheckBox _chkSilencioso;

    #endregion

    public OpcionesCanal()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();

      // Init subscribes to button events and fills in texts, so it must run after
      // InitializeComponent has created the controls.
      Init();
    }

    /// <summary>
    /// Limpiar los recursos que se estén utilizando.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if (components != null) 
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region ICulturizable

    /// <summary>
    /// Replaces the designer's placeholder texts. The check box captions are looked up under the
    /// "OpcionesCanalFrm" prefix and the button captions under the shared "common" prefix. Each
    /// BeginPrefix is closed with EndPrefix before the next prefix begins.
    /// </summary>
    public virtual void CargarIdiomaActual()
    {
      AppResourceManager rm = new AppResourceManager();

      rm.BeginPrefix("OpcionesCanalFrm");

      _chkAutoinicio.Text = rm.GetString("_chkAutoinicio.Text");
      _chkForzarDispositivos.Text = rm.GetString("_chkForzarDispositivos.Text");
      _chkSilencioso.Text = rm.GetString("_chkSilencioso.Text");

      rm.EndPrefix();

      rm.BeginPrefix("common");

      _btAceptar.Text = rm.GetString("aceptar");
      _btCancelar.Text = rm.GetString("cancelar");

      rm.EndPrefix();
    }

    #endregion

    #region propiedades

    /// <summary>
    /// Setting this before the dialog is shown sets the initial tick. Reading it after the dialog
    /// closes returns the user's choice.
    /// </summary>
    public bool AutoInicio
    {
      get { return _chkAutoinicio.Checked; }
      set { _chkAutoinicio.Checked = value; }
    }

    public bool ForzarDispositivos
    {
      get { return _chkForzarDispositivos.Checked; }
      set { _chkForzarDispositivos.Checked = value; }
    }

    public bool Silencioso
    {
      get { return _chkSilencioso.Checked; }
      set { _chkSilencioso.Checked = value; }
    }

    #endregion

    #region "Código generado por el Diseñador de Windows Forms"

    /// <summary>
    /// Método necesario para admitir el Diseñador. No se puede modificar
    /// el contenido del método con el editor de código.
    /// </summary>
    private void InitializeComponent()
    {
      this._chkAutoinicio = new System.Windows.Forms.CheckBox();
      this._chkForzarDispositivos = new System.Windows.Forms.CheckBox();
      this._btCancelar = new System.Windows.Forms.Button();
      this._btAceptar = new System.Windows.Forms.Button();
      this._chkSilencioso = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // _chkAutoinicio
      // 
      this._chkAutoinicio.AutoSize = true;
      this._chkAutoinicio.Location = new System.Drawing.Point(12, 24);
      this._chkAutoinicio.Name = "_chkAutoinicio";
      this._chkAutoinicio.Size = new System.Drawing.Size(96, 17);
      this._chkAutoinicio.TabIndex = 0;
      this._chkAutoinicio.Text = "_chkAutoinicio";
      this._chkAutoinicio.UseVisualStyleBackColor = true;
      // 
      // _chkForzarDispositivos
      // 
      this._chkForzarDispositivos.AutoSize = true;
      this._chkForzarDispositivos.Location = new System.Drawing.Point(35, 70);
      this._chkForzarDispositivos.Name = "_chkForzarDispositivos";
      this._chkForzarDispositivos.Size = new System.Drawing.Size(135, 17);
      this._chkForzarDispositivos.TabIndex = 1;
      this._chkForzarDispositivos.Text = "_chkForzarDispositivos";
      this._chkForzarDispositivos.UseVisualStyleBackColor = true;
      // 
      // _btCancelar
      // 
      this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btCancelar.Location = new System.Drawing.Point(298, 105);
      this._btCancelar.Name = "_btCancelar";
      this._btCancelar.Size = new System.Drawing.Size(75, 23);
      this._btCancelar.TabIndex = 2;
      this._btCancelar.Text = "Cancelar";
      this._btCancelar.UseVisualStyleBackColor = true;
      // 
      // _btAceptar
      // 
      this._btAceptar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btAceptar.Location = new System.Drawing.Point(217, 105);
      this._btAceptar.Name = "_btAceptar";
      this._btAceptar.Size = new System.Drawing.Size(75, 23);
      this._btAceptar.TabIndex = 3;
      this._btAceptar.Text = "Aceptar";
      this._btAceptar.UseVisualStyleBackColor = true;
      // 
      // _chkSilencioso
      // 
      this._chkSilencioso.AutoSize = true;
      this._chkSilencioso.Location = new System.Drawing.Point(35, 47);
      this._chkSilencioso.Name = "_chkSilencioso";
      this._chkSilencioso.Size = new System.Drawing.Size(98, 17);
      this._chkSilencioso.TabIndex = 4;
      this._chkSilencioso.Text = "_chkSilencioso";
      this._chkSilencioso.UseVisualStyleBackColor = true;
      // 
      // OpcionesCanal
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._btCancelar;
      this.ClientSize = new System.Drawing.Size(385, 140);
      this.Controls.Add(this._chkSilencioso);
      this.Controls.Add(this._btAceptar);
      this.Controls.Add(this._btCancelar);
      this.Controls.Add(this._chkForzarDispositivos);
      this.Controls.Add(this._chkAutoinicio);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OpcionesCanal";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Opciones de canal";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region eventos

    /// <summary>
    /// The Accept button has no DialogResult set in the designer, so the OK result comes only from
    /// this handler.
    /// </summary>
    private void _btAceptar_Click(object sender, System.EventArgs e)
		{
      DialogResult = DialogResult.OK;
      Close();
		}

    /// <summary>
    /// The designer also sets DialogResult.Cancel on this button and makes it the form's
    /// CancelButton, so Escape closes the dialog with Cancel as well.
    /// </summary>
    private void _btCancelar_Click(object sender, System.EventArgs e)
		{
      DialogResult = DialogResult.Cancel;
      Close();
		}

    #endregion

    #region "codigo esencial"

    /// <summary>
    /// Inicializar
    /// </summary>
    private void Init()
		{
      // suscribir eventos
      _btAceptar.Click += new EventHandler(_btAceptar_Click);
			_btCancelar.Click += new EventHandler(_btCancelar_Click);

      CargarIdiomaActual();
    }


    #endregion
  }
}
