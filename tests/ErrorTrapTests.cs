/*
 * Checks the error-trap path through a fake view and through the real ReportDialog form. An
 * exception wrapped in an AggregateException goes to ReportViewController, which turns it into a
 * report, fills whatever view is attached and records how the user resolves it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ErrorTrap;
using Xunit;

namespace DortaLix.Tests
{
    public class ErrorTrapTests
    {
        /// <summary>
        /// Fake view that keeps the text and title the controller writes, and records whether Close
        /// was called.
        /// </summary>
        private class Vista : IReportView
        {
            public string TextReport { get; set; }
            public string Title { get; set; }
            public bool Cerrada;
            public void Close() { Cerrada = true; }
        }

        /// <summary>
        /// Throwing and catching first gives the inner exception a real stack trace before it is
        /// wrapped. The test expects the controller to describe the inner exception, not the
        /// wrapper.
        /// </summary>
        private static Exception Lanzada()
        {
            try { throw new InvalidOperationException("fallo de prueba"); }
            catch (Exception e) { return new AggregateException(e); }
        }

        [Fact]
        public void UnhandledException_BecomesReport_AndExitClosesTheApplication()
        {
            var controller = new ReportViewController(Lanzada());
            var vista = new Vista();
            // The report and title are read from the view only after it is attached to the
            // controller.
            controller.View = vista;

            Assert.Equal("fallo de prueba", controller.ErrorReportExcepcion.Description);
            Assert.Equal(typeof(InvalidOperationException).ToString(), controller.ErrorReportExcepcion.TypeName);
            Assert.Contains("Message: fallo de prueba", vista.TextReport);
            Assert.Contains("Exception stack trace:", vista.TextReport);
            Assert.Equal("Error fatal", vista.Title);

            controller.CloseApplication();
            Assert.True(vista.Cerrada);
            Assert.Equal(ErrorResolution.Exit, controller.Result);
        }

        [Fact]
        public void ReportDialog_ShowsTheReport_AndContinueClosesIt()
        {
            var controller = new ReportViewController(Lanzada());
            using (var dialogo = new ReportDialog(controller))
            {
                dialogo.Show();
                // Pumps pending window messages so the shown form finishes loading before its
                // controls are searched.
                Application.DoEvents();

                var informe = dialogo.Controls.Find("_txErrorReport", true).OfType<TextBox>().Single();
                Assert.True(informe.Visible);
                Assert.True(informe.Multiline);
                Assert.Contains("Message: fallo de prueba", informe.Text);
                Assert.Equal("Error fatal", dialogo.Text);

                // Controls are found by name, searching nested containers. Continue is expected to
                // record ContinueIfCan and hide the dialog.
                dialogo.Controls.Find("_btContinueIfCan", true).OfType<Button>().Single().PerformClick();
                Assert.Equal(ErrorResolution.ContinueIfCan, controller.Result);
                Assert.False(dialogo.Visible);
            }
        }
    }
}
