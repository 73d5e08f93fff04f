/*
 * Builds an ErrorReport from a caught exception and mediates between it and an IReportView,
 * recording whether the user chose to exit or continue. The constructor creates the report at
 * once. Assigning View pushes a plain-text rendering and a title into the view. CloseApplication
 * and ContinueIfCan set Result before closing the view, so View must be assigned before either is
 * called. The same plain text can also be written to a file.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace ErrorTrap
{
    public class ReportViewController
    {
        private Exception _exceptionObject;
        private IReportView _view;

        public ReportViewController(Exception exceptionObject)
        {
            // An AggregateException is replaced by its first inner exception, so the report
            // describes the underlying error rather than the wrapper.
            _exceptionObject = exceptionObject is AggregateException ? exceptionObject.InnerException : exceptionObject;
            CreateErrorReport();
        }

        public ErrorReport ErrorReportExcepcion { get; private set; }

        public IReportView View
        {
            get { return _view; }
            set
            {
                // Assigning the view that is already set does nothing, so its text and title are
                // not pushed again.
                if (_view != value)
                {
                    _view = value;
                    OnViewChanged();
                }
            }
        }

        /// <summary>
        /// Starts as ContinueIfCan, the enum's first member, until one of the closing actions sets
        /// it.
        /// </summary>
        public ErrorResolution Result { get; private set; }

        public Exception Exception { get { return _exceptionObject; } }
        public bool IsNetException { get { return Exception != null; } }

        /// <summary>
        /// Any error while opening or writing the file is caught and ignored, and the method
        /// returns normally either way.
        /// </summary>
        public void SaveErrorReport(string path)
        {
            try
            {
                // StreamWriter with a path overwrites an existing file rather than appending to
                // it.
                using (var stream = new StreamWriter(path))
                {
                    stream.Write(BuildErrorReport(ErrorReportExcepcion));
                }
            }
            catch (Exception)
            {
            }
        }

        public void CloseApplication()
        {
            Result = ErrorResolution.Exit;
            View.Close();
        }

        protected void OnExceptionChanged()
        {
            CreateErrorReport();
            View.TextReport = BuildErrorReport(ErrorReportExcepcion);
        }

        internal void ContinueIfCan()
        {
            Result = ErrorResolution.ContinueIfCan;
            View.Close();
        }

        protected void OnViewChanged()
        {
            if (ErrorReportExcepcion == null)
                CreateErrorReport();
            View.TextReport = BuildErrorReport(ErrorReportExcepcion);
            View.Title = string.Format("Error fatal");
        }

        private void CreateErrorReport()
        {
            ErrorReportExcepcion = new ErrorReport()
            {
                Timestamp = DateTime.UtcNow,
                IDCustomer = HashInstalacion(),
                OSVersion = Environment.OSVersion.ToString(),
                AppVersion = Application.ProductVersion,
                IsNetException = IsNetException,
                StackTrace = IsNetException ? Exception.StackTrace : "",
                Description = Exception.Message,
                TypeName = Exception.GetType().ToString()
            };
        }

        private string JsonErrorReport(ErrorReport data)
        {
            string json = "";
            var serializer = new DataContractJsonSerializer(typeof(ErrorReport));
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    serializer.WriteObject(stream, data);
                    // The stream is rewound so the reader starts at the beginning of what the
                    // serializer just wrote.
                    stream.Position = 0;
                    json = reader.ReadToEnd();
                }
            }
            return json;
        }

        private string BuildErrorReport(ErrorReport data)
        {
            StringBuilder builder = new StringBuilder();

            // Timestamp holds UTC time but is printed with the current culture's default format
            // and no zone marker.
            builder.AppendFormat("Error time/date: {0}", data.Timestamp).AppendLine()
                   .AppendFormat("ID Customer: {0}", data.IDCustomer).AppendLine()
                   .AppendFormat("App version: {0}", data.AppVersion).AppendLine()
                   .AppendFormat("OS version: {0}", data.OSVersion).AppendLine()
                   .AppendFormat("NET exception: {0}", data.IsNetException).AppendLine()
                   .AppendFormat("Type: {0}", data.TypeName).AppendLine()
                   .AppendFormat("Message: {0}", data.Description).AppendLine();

            if (data.IsNetException)
            {
                builder.AppendFormat("Exception stack trace: {0}", Exception.StackTrace).AppendLine();
            }

            return builder.ToString();
        }

        protected static int HashInstalacion()
        {
            // The installation is identified by hashing the physical address string of whichever
            // adapter GetAllNetworkInterfaces lists first.
            return NetworkInterface.GetAllNetworkInterfaces()[0].GetPhysicalAddress().ToString().GetHashCode();
        }
    }
}
