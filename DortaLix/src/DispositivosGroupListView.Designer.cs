using ZenteTo;

namespace DortaLix
{
	partial class DispositivosGroupListView : DorteVik.GroupListView
	{
		#region VARIABLES

		private System.ComponentModel.Container components = null;

		#endregion

		#region RECURSOS PRIVADOS

		private void InitializeComponent()
		{
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion
	}
}
