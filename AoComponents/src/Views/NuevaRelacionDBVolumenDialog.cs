/*
 * Shows a small modal dialog where the user picks a decibel level and a volume, and the caller
 * reads them back through DBs and Volumen. The caller sets DBsValidator before showing it, since
 * Load already checks the level through it. After Load, every value change reruns
 * OnValoresCambiaron, which enables OK only while both fields have text and validation passes. A
 * rejected level shows an error icon beside the decibel label and holds focus in that field.
 */
using System;
using System.Windows.Forms;

namespace AoComponents.Views
{
    /// <summary>
    /// Collects one decibel level (20 to 120) and one volume value, and returns them through DBs
    /// and Volumen when the result is OK.
    /// </summary>
    public class NuevaRelacionDBVolumenDialog : DialogBase
    {
        /// <summary>
        /// Owns the ErrorProvider, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _btCancelar;
        private Button _btAceptar;
        private Label label1;
        private Label _lbVolumen;
        private ErrorProvider _error;
        private NumericUpDown _nudVolumen;
        private NumericUpDown _nudDbs;

        public NuevaRelacionDBVolumenDialog()
        {
            InitializeComponent();

            // Work is deferred to Load so the caller can set DBsValidator and initial values after
            // construction.
            Load += this_Load;

            // Both fields share one handler that selects their text, so typing replaces the old
            // number.
            _nudDbs.GotFocus += nud_GotFocus;
            _nudVolumen.GotFocus += nud_GotFocus;
        }


        /// <summary>
        /// Reads and writes go through the control, so setting a value outside 20 to 120 fails in
        /// NumericUpDown.
        /// </summary>
        public int DBs { get { return Convert.ToInt32( _nudDbs.Value ); } set { _nudDbs.Value = Convert.ToDecimal( value ); } }
        /// <summary>
        /// InitializeComponent sets no range here, so the NumericUpDown default of 0 to 100
        /// applies.
        /// </summary>
        public int Volumen { get { return Convert.ToInt32( _nudVolumen.Value ); } set { _nudVolumen.Value = Convert.ToDecimal( value ); } }
        /// <summary>
        /// Gets the current level, e.g. 45 after the user types 45; false rejects it.
        /// </summary>
        public Func<int, bool> DBsValidator { get; set; }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts digits only; every other key, including Backspace, is swallowed.
            if (Char.IsDigit(e.KeyChar.ToString(), 0))
                return;

            e.Handled = true;
        }

        private void _nudDBs_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears an icon from an earlier rejection, so an accepted level shows none.
            _error.Clear();
            // DBsValidator returns true when the level is free to use; false means the caller
            // already has this level, and the error icon is shown next to the decibel label.
            if( DBsValidator( DBs ) )
            {
                return;
            }
            // Cancelling keeps focus in the decibel field until the caller accepts the value;
            // DBsValidator must be set before the field can lose focus.
            e.Cancel = true;
            _error.SetError(label1,ResourceManager.GetString("nuevarelaciondbvolumen.error.valordbexiste"));
        }

        /// <summary>
        /// Length 100 is longer than any text either field can show, e.g. "120", so the whole value
        /// is selected.
        /// </summary>
        private void nud_GotFocus( object sender, EventArgs e )
        {
            ( (NumericUpDown)sender ).Select( 0, 100 );
        }

        private void this_Load( object sender, EventArgs e )
        {
            // Sets the OK button's initial state once the controls exist and DBsValidator can be
            // called.
            OnValoresCambiaron();

            // Subscribing here means values set before showing do not reach OnValoresCambiaron
            // early.
            _nudDbs.ValueChanged += textbox_TextChanged;
            _nudVolumen.ValueChanged += textbox_TextChanged;

            _nudDbs.Focus();
        }


        private void _btAceptar_Click( object sender, EventArgs e )
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _btCancelar_Click( object sender, EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void textbox_TextChanged( object sender, EventArgs e )
        {
            OnValoresCambiaron();
        }

        /// <summary>
        /// The text checks come first, so &amp;&amp; runs Validate() only when both fields show a
        /// value.
        /// </summary>
        private void OnValoresCambiaron()
        {
            // Validate() runs the Validating handlers of the form's controls, so a decibel level
            // the caller rejects keeps OK disabled.
            _btAceptar.Enabled = _nudDbs.Text != ""  && _nudVolumen.Text != ""  && Validate();
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            // label1 is not set here and keeps its designer text.
            Text = ResourceManager.GetString( "nuevarelaciondbvolumen.text" );
            _lbVolumen.Text = ResourceManager.GetString( "common.volumen" );
            _btAceptar.Text = ResourceManager.GetString( "common.aceptar" );
            _btCancelar.Text = ResourceManager.GetString( "common.cancelar" );
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// _btCancelar has CausesValidation false, so Cancel or Escape closes the dialog even while
        /// the decibel field holds a rejected level.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            _nudVolumen = new NumericUpDown();
            label1 = new Label();
            _lbVolumen = new Label();
            _nudDbs = new NumericUpDown();
            _btCancelar = new Button();
            _btAceptar = new Button();
            _error = new ErrorProvider( components );
            tableLayoutPanel1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)_nudVolumen ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)_nudDbs ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)_error ).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 57.2549F ) );
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 42.7451F ) );
            tableLayoutPanel1.Controls.Add( _nudVolumen, 1, 1 );
            tableLayoutPanel1.Controls.Add( label1, 0, 0 );
            tableLayoutPanel1.Controls.Add( _lbVolumen, 0, 1 );
            tableLayoutPanel1.Controls.Add( _nudDbs, 1, 0 );
            tableLayoutPanel1.Dock = DockStyle.Top;
            tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 50F ) );
            tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 50F ) );
            tableLayoutPanel1.Size = new System.Drawing.Size( 255, 58 );
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _nudVolumen
            // 
            _nudVolumen.Location = new System.Drawing.Point( 148, 32 );
            _nudVolumen.Name = "_nudVolumen";
            _nudVolumen.Size = new System.Drawing.Size( 104, 20 );
            _nudVolumen.TabIndex = 5;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point( 3, 8 );
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size( 25, 13 );
            label1.TabIndex = 0;
            label1.Text = "dBs";
            // 
            // _lbVolumen
            // 
            _lbVolumen.Anchor = AnchorStyles.Left;
            _lbVolumen.AutoSize = true;
            _lbVolumen.Location = new System.Drawing.Point( 3, 37 );
            _lbVolumen.Name = "_lbVolumen";
            _lbVolumen.Size = new System.Drawing.Size( 60, 13 );
            _lbVolumen.TabIndex = 1;
            _lbVolumen.Text = "VOLUMEN";
            // 
            // _nudDbs
            // 
            _nudDbs.Location = new System.Drawing.Point( 148, 3 );
            _nudDbs.Maximum = new decimal( new int[] { 120, 0, 0, 0 } );
            _nudDbs.Minimum = new decimal( new int[] { 20, 0, 0, 0 } );
            _nudDbs.Name = "_nudDbs";
            _nudDbs.Size = new System.Drawing.Size( 104, 20 );
            _nudDbs.TabIndex = 4;
            _nudDbs.Value = new decimal( new int[] { 20, 0, 0, 0 } );
            _nudDbs.Validating += _nudDBs_Validating;
            // 
            // _btCancelar
            // 
            _btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btCancelar.DialogResult = DialogResult.Cancel;
            _btCancelar.CausesValidation = false;
            _btCancelar.Location = new System.Drawing.Point( 168, 64 );
            _btCancelar.Name = "_btCancelar";
            _btCancelar.Size = new System.Drawing.Size( 75, 23 );
            _btCancelar.TabIndex = 1;
            _btCancelar.Text = "CANCELAR";
            _btCancelar.UseVisualStyleBackColor = true;
            _btCancelar.Click += _btCancelar_Click;
            // 
            // _btAceptar
            // 
            _btAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btAceptar.Location = new System.Drawing.Point( 87, 64 );
            _btAceptar.Name = "_btAceptar";
            _btAceptar.Size = new System.Drawing.Size( 75, 23 );
            _btAceptar.TabIndex = 2;
            _btAceptar.Text = "OK";
            _btAceptar.UseVisualStyleBackColor = true;
            _btAceptar.Click += _btAceptar_Click;
            // 
            // _error
            // 
            _error.ContainerControl = this;
            // 
            // NuevaRelacionDBVolumenDialog
            // 
            AcceptButton = _btAceptar;
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _btCancelar;
            ClientSize = new System.Drawing.Size( 255, 96 );
            Controls.Add( _btAceptar );
            Controls.Add( _btCancelar );
            Controls.Add( tableLayoutPanel1 );
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "NuevaRelacionDBVolumenDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "NUEva relacion dBs";
            tableLayoutPanel1.ResumeLayout( false );
            tableLayoutPanel1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)_nudVolumen ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)_nudDbs ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)_error ).EndInit();
            ResumeLayout( false );
        }
    }
}
