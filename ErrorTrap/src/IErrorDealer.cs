/*
 * Contracts between the error manager and whatever presents a report, plus the two outcomes a
 * dealer can return.
 */
using System;

namespace ErrorTrap
{
    public interface IErrorDealer
    {
        ErrorResolution Attend(Exception exception);
    }

    public interface IReportView
    {
        String TextReport { get; set; }
        string Title { get; set; }
        void Close();
    }

    public enum ErrorResolution
    {
        ContinueIfCan,
        Exit
    }
}
