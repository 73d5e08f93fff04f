/*
 * Windows Forms dialog that shows an error report as the view of a ReportViewController, which it
 * registers itself with on construction. Close, continue and save actions are handed to the
 * controller, while copying to the clipboard happens here. A close attempted any other way, such
 * as the title bar or Alt+F4, is cancelled unless a button set the close flag first.
 */
using System;
using System.Windows.Forms;

namespace ErrorTrap
{
    public partial class ReportDialog : Form, IReportView
    {
        ReportViewController _controller;

        /// <summary>
        /// Set only by the close and continue buttons; until then this_FormClosing cancels every
        /// close attempt.
        /// </summary>
        bool _waitingToCloseForm;

        public ReportDialog(ReportViewController controller)
        {
            InitializeComponent();

            _controller = controller;
            // Lets the controller drive this form through IReportView (TextReport, Title, Close).
            controller.View = this;
        }

        #region Events handlers 

        private void _btClose_Click(object sender, EventArgs e)
        {
            // Set before calling the controller so that a close requested during the call is not
            // cancelled.
            _waitingToCloseForm = true;

            _controller.CloseApplication();            
        }


        private void _btSaveReport_Click(object sender, EventArgs e)
        {
            using(SaveFileDialog save = new SaveFileDialog())
            {
                save.DefaultExt = "err";
                // Nothing is saved if the user cancels the dialog.
                if(save.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    _controller.SaveErrorReport(save.FileName);
                }
            }
        }

        private void _btContinueIfCan_Click(object sender, EventArgs e)
        {
            _waitingToCloseForm = true;

            _controller.ContinueIfCan();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }

        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(!_waitingToCloseForm)
            {
                // Ignoramos el evento, de forma que no se cierre el formulario
                e.Cancel = true;
            }
        }

        private void _btCopyToClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(_txErrorReport.Text);
        }

        #endregion
        #region IReportView implementation
        
        void IReportView.Close()
        {
            // Goes through Form.Close, so FormClosing still fires and the close flag decides
            // whether the form closes.
            this.Close();
        }

        public string TextReport 
        {
            get
            {
                return _txErrorReport.Text;
            }
            set 
            {
                _txErrorReport.Text = value;
            }
        }


        public string Title
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }


        public bool InformeEnviado
        { 
            get;
            private set;
        }

        #endregion
    }
}
