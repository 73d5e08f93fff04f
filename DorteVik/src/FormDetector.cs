using System.Windows.Forms;

namespace DorteVik
{
    public class FormDetector : Form
    {
        private const int WM_DEVICECHANGE = 0x219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEQUERYREMOVE = 0x8001;
        private const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;
        private const int DBT_DEVICEREMOVEPENDING = 0x8003;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// Form que captura eventos de windows para los formularios
        /// </summary>
        /// <param name="controlDestino"></param>
        public FormDetector(IMensajeable controlDestino)
        {
            // The window is borderless, tiny, minimized and hidden when activated, existing only
            // so Windows has a window handle to send device messages to.
            this.FormBorderStyle = FormBorderStyle.None;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.Size = new System.Drawing.Size(2, 2);
            this.WindowState = FormWindowState.Minimized;
            _control = controlDestino;
        }//Fin de public FormDetector(IMensajeable controlDestino)

        /// <summary>
        /// Device messages only exist on Windows, so elsewhere the window is never shown.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value && System.Environment.OSVersion.Platform == System.PlatformID.Win32NT);
        }

        protected override void OnActivated(System.EventArgs e)
        {
            // Hiding the window on activation keeps it off screen.
            this.Visible = false;

            base.OnActivated(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Only device-change messages are forwarded, and all messages still reach base.WndProc
            // so the form keeps working normally.
            if (m.Msg == WM_DEVICECHANGE)
            {
                _control.EnviaMensaje(ref m);//Pasa el mensaje al control original de la app
            }

            base.WndProc(ref m);
        }//Fin de protected override void WndProc(ref System.Windows.Forms.Message m)

        private IMensajeable _control;
    }//Fin de public class FormDetector : Form
}//Fin de namespace DorteVik
