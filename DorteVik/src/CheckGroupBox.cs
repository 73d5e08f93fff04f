/*
 * Draws a group-box-style frame around a panel whose caption is a checkbox, and the checkbox state
 * enables or disables every other child control. Children added later take the current state, and
 * CheckedChanged fires after the children are updated.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DorteVik
{
	public class CheckGroupBox:Panel
	{
		private CheckBox _checkbox;

		public CheckGroupBox() : base()
		{
			_checkbox = new CheckBox()
			{
				Location = new Point(18,0),
				AutoSize = true,
				Text = "CheckGroupBox"
			};
			_checkbox.BringToFront();
			_checkbox.CheckedChanged += (s, e) =>
			{
				OnCheckedChanged(e);
			};
			this.Controls.Add(_checkbox);
			// Subscribed after the checkbox is added, so this handler never disables the checkbox
			// itself.
			this.ControlAdded += (s, e) =>
			{
				e.Control.Enabled = this._checkbox.Checked;
			};
		}

		public String Text
		{
			get
			{
				return this._checkbox.Text;

			}
			set
			{
				this._checkbox.Text = value;
			}
		}

		public Boolean Checked
		{
			get
			{
				return this._checkbox.Checked;

			}
			set
			{
				this._checkbox.Checked = value;
			}
		}

		public event EventHandler CheckedChanged;

		protected void OnCheckedChanged(EventArgs e)
		{
			SetChildrenEnabled(_checkbox.Checked);
			if (this.CheckedChanged != null)
			{
				this.CheckedChanged(this, e);
			}
		}

		private void SetChildrenEnabled(Boolean value)
		{
			foreach (Control ctrol in this.Controls)
			{
				if(ctrol != this._checkbox)
				ctrol.Enabled = value;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawLines(SystemPens.InactiveCaption,
				GetBorderPoints());
		}

		/// <summary>
		/// Traces the frame from the checkbox's left edge around the panel and back to its right
		/// edge, leaving a gap for the caption; with a 17-pixel-high checkbox, the lines sit 8.5
		/// pixels in.
		/// </summary>
		private PointF[] GetBorderPoints()
		{
			float boxV = this._checkbox.Height / 2f;
			return new PointF[]{
				new PointF(this._checkbox.Location.X,boxV),
				new PointF(boxV,boxV),
				new PointF(boxV,this.Height - boxV),
				new PointF(this.Width-boxV,this.Height - boxV),
				new PointF(this.Width-boxV,boxV),
				new PointF(this._checkbox.Bounds.Right,boxV),
			};
		}
	}
}
