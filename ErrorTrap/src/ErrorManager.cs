/*
 * Routes unhandled exceptions from both the UI thread and other threads to one shared
 * IErrorDealer, and ends the current thread's message loop when the dealer answers Exit.
 * Initialize creates the shared instance and must run before RegisterCurrentApplication, which
 * dereferences it. Reports raised on a non-UI thread are marshalled to the thread that owns the
 * first open form before the dealer sees them.
 */
using System;
using System.Windows.Forms;
using ErrorTrap.Forms;

namespace ErrorTrap
{
    public class ErrorManager
    {
        private static ErrorManager s_instancia;

        private ErrorManager()
        {
        }

        #region Propiedades y metodos estaticos

        public IErrorDealer Dealer { get; private set; }
        public bool HandlingAppExceptions { get; private set; }

        public static void Initialize()
        {
            if (s_instancia == null)
                s_instancia = new ErrorManager();
        }

        public static void RegisterCurrentApplication()
        {
            // The flag makes repeated registration a no-op, so the handlers are never subscribed
            // twice.
            if (s_instancia.HandlingAppExceptions)
                return;

            // CatchException sends UI-thread exceptions to ThreadException rather than letting
            // them escape the message loop.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // Subscribimos para capturar todas las excepciones no manejadas (UI thread)
            Application.ThreadException += (s, e) => s_instancia.ReportException(e.Exception);

            // Subscribimos tambien para capturar aquellas que no son en el UI thread.
            AppDomain.CurrentDomain.UnhandledException += (s, e) => s_instancia.ReportException(e.ExceptionObject as Exception);

            s_instancia.HandlingAppExceptions = true;
            
            s_instancia.Dealer = new WindowsFormDealer();
        }

        #endregion

        private void ReportException(Exception excepcion)
        {
            if (InvokeRequired)
                InvokeOnUIThread(() => ReportException(excepcion));
            else
            {
                // Exit ends the message loop through ExitThread, while ContinueIfCan returns and
                // leaves the application running.
                if (Dealer.Attend(excepcion) == ErrorResolution.Exit)
                    Application.ExitThread();
            }
        }

        #region Ayudas

        private static bool InvokeRequired
        {
            get
            {
                // With no open form there is nothing to marshal through, so the report then runs
                // on the calling thread.
                return Application.OpenForms.Count > 0 && Application.OpenForms[0].InvokeRequired;
            }
        }

        private static void InvokeOnUIThread(Action func)
        {
            Application.OpenForms[0].Invoke(func);
        }


        #endregion
    }
}
