/*
 * Handles an exception by showing a modal report dialog around a ReportViewController, then
 * returns the choice the controller recorded once the dialog closes.
 */
using System;
using System.Windows.Forms;
using ErrorTrap.Forms;

namespace ErrorTrap.Forms
{
    public class WindowsFormDealer : IErrorDealer
    {
        public ErrorResolution Attend(Exception exception)
        {
            ReportViewController controladorReporte = new ReportViewController(exception);
            using (ReportDialog reportDialog = new ReportDialog(controladorReporte))
                reportDialog.ShowDialog();

            return controladorReporte.Result;
        }
    }
}
