/*
 * A modal view that closes with or without a result and announces closing.
 */
using System;
using System.Windows.Forms;

namespace TelveRel
{
	public interface IDialogView : IView
	{
		DialogResult ShowDialog();
		void Close();
		void Close(bool result);

		event EventHandler Closed;
	}
}
