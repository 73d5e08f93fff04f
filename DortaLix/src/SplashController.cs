using System.Drawing;
using System.Windows.Forms;

namespace DortaLix
{
	/// <summary>
	/// The start-up splash: a borderless window in the middle of the screen showing the splash
	/// image, from Show until Close.
	/// </summary>
	public class SplashController
	{
		private static SplashController s_instancia;

		private readonly Image _imagen;
		private Form _ventana;

		private SplashController(Image imagen)
		{
			_imagen = imagen;
		}

		public static void Initialize(Image imagen)
		{
			s_instancia = new SplashController(imagen);
		}

		public static SplashController GetInstance()
		{
			return s_instancia;
		}

		public void Show()
		{
			if (_ventana != null)
			{
				return;
			}
			_ventana = new Form
			{
				FormBorderStyle = FormBorderStyle.None,
				StartPosition = FormStartPosition.CenterScreen,
				ShowInTaskbar = false,
				TopMost = true,
				ClientSize = _imagen.Size,
				BackgroundImage = _imagen,
			};
			_ventana.Show();
			_ventana.Refresh();
		}

		/// <summary>
		/// Closes the splash; does nothing when it isn't shown.
		/// </summary>
		public void Close()
		{
			if (_ventana == null)
			{
				return;
			}
			_ventana.Close();
			_ventana.Dispose();
			_ventana = null;
		}
	}
}
