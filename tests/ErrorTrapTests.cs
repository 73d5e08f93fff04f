using System;
using ErrorTrap;
using Xunit;

namespace DortaLix.Tests
{
    public class ErrorTrapTests
    {
        private class Vista : IReportView
        {
            public string TextReport { get; set; }
            public string Title { get; set; }
            public bool Cerrada;
            public void Close() { Cerrada = true; }
        }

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
    }
}
