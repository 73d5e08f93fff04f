/*
 * Modal single-line text prompt whose OK button stays disabled until the input is non-blank and
 * passes an injectable validator. Each text change runs the validator and stores its message in
 * ErrorText, which shows or clears an error icon beside the caption; it then recomputes whether OK
 * is enabled. Callers set Caption, Title, InputMaxLength and optionally Data, show the dialog
 * through IModalWindow<string>, then read DialogResult and Data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.UI.Dialogs
{
	public class TextInputDialog : Form, ITextInputDialog, IModalWindow<string>
	{
		private readonly ITextInputValidator _validator;

		private IContainer components;
		private Button _btCancelar;
		private Button _btAceptar;
		private Label _lbCaption;
		private TextBox _txInput;
		private ErrorProvider _errorProvider;

		public TextInputDialog(ITextInputValidator validator)
		{
			InitializeComponent();

			// A null validator is replaced by NullValidator, which reports no error, so only blank
			// input blocks OK.
			_validator = validator ?? new NullValidator();

			Shown += (s, e) => { _txInput.Focus(); };
			_txInput.TextChanged += _txInput_TextChanged;
			_btAceptar.Enabled = false;
		}

		public TextInputDialog() : this(null)
		{
		}

		public string Caption
		{
			get { return _lbCaption.Text; }
			set { _lbCaption.Text = value; }
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public int InputMaxLength
		{
			get { return _txInput.MaxLength; }
			set { _txInput.MaxLength = value; }
		}

		public string ErrorText
		{
			get { return _errorText; }
			set
			{
				if (_errorText == value) return;

				_errorText = value;
				OnErrorTextChanged();
			}
		}

		bool? IModalWindow<string>.DialogResult
		{
			// True only when the dialog closed with OK; Cancel or Escape gives false, never null.
			get { return DialogResult == DialogResult.OK; }
		}

		public string Data
		{
			get { return _txInput.Text; }
			set { _txInput.Text = value; }
		}

		private void _txInput_TextChanged(object sender, EventArgs e)
		{
			var txt = _txInput.Text;
			var noText = string.IsNullOrWhiteSpace(txt);
			// Blank input skips the validator: "  " gives no error but OK stays disabled. "abc"
			// with a validator returning "too short" sets that error and also disables OK.
			ErrorText = !noText ? _validator.GetTextError(txt) : null;

			var acceptEnabled = !(noText || !string.IsNullOrEmpty(ErrorText));
			_btAceptar.Enabled = acceptEnabled;
		}

		void IModalWindow<string>.Show()
		{
			ShowDialog();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			var resources = ServiceLocator.Instancia().Resolve<IStringResources>();
			_btAceptar.Text = resources.GetString("common.aceptar");
			_btCancelar.Text = resources.GetString("common.cancelar");
		}

		private void _btAceptar_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _btCancelar_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnErrorTextChanged()
		{
			if (string.IsNullOrEmpty(ErrorText))
			{
				_errorProvider.Clear();
			}
			else
			{
				_errorProvider.SetError(_lbCaption, ErrorText);
			}
		}

		/// <summary>
		/// Backing field for ErrorText; it stays null until validation first reports an error.
		/// </summary>
		private string _errorText;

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
			components = new Container();
			_btCancelar = new Button();
			_btAceptar = new Button();
			_lbCaption = new Label();
			_txInput = new TextBox();
			_errorProvider = new ErrorProvider(components);
			((ISupportInitialize)_errorProvider).BeginInit();
			SuspendLayout();
			// 
			// _btCancelar
			// 
			_btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btCancelar.DialogResult = DialogResult.Cancel;
			_btCancelar.Location = new Point(240, 54);
			_btCancelar.Name = "_btCancelar";
			_btCancelar.Size = new Size(75, 23);
			_btCancelar.TabIndex = 0;
			_btCancelar.Text = "_CANCEL_";
			_btCancelar.UseVisualStyleBackColor = true;
			_btCancelar.Click += _btCancelar_Click;
			// 
			// _btAceptar
			// 
			_btAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btAceptar.Location = new Point(159, 54);
			_btAceptar.Name = "_btAceptar";
			_btAceptar.Size = new Size(75, 23);
			_btAceptar.TabIndex = 1;
			_btAceptar.Text = "_OK_";
			_btAceptar.UseVisualStyleBackColor = true;
			_btAceptar.Click += _btAceptar_Click;
			// 
			// _lbCaption
			// 
			_lbCaption.Location = new Point(12, 9);
			_lbCaption.Name = "_lbCaption";
			_lbCaption.Size = new Size(293, 13);
			_lbCaption.TabIndex = 2;
			_lbCaption.Text = "label1";
			// 
			// _txInput
			// 
			_txInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_txInput.Location = new Point(12, 26);
			_txInput.Name = "_txInput";
			_txInput.Size = new Size(303, 20);
			_txInput.TabIndex = 3;
			// 
			// _errorProvider
			// 
			_errorProvider.ContainerControl = this;
			// 
			// TextInputDialog
			// 
			AcceptButton = _btAceptar;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = _btCancelar;
			ClientSize = new Size(327, 89);
			Controls.Add(_txInput);
			Controls.Add(_lbCaption);
			Controls.Add(_btAceptar);
			Controls.Add(_btCancelar);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "TextInputDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "TextInputDialog";
			((ISupportInitialize)_errorProvider).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private class NullValidator : ITextInputValidator
		{
			public string GetTextError(string text)
			{
				return null;
			}
		}
	}
}
