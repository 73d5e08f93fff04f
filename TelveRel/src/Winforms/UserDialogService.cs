/*
 * Builds Windows Forms message boxes behind IModalWindow. The ask dialogs are returned unshown and
 * appear only when Show is called, while the asterisk message is shown at once.
 */
using System.Windows.Forms;

namespace TelveRel.Winforms
{
    public class UserDialogService : IUserDialogService
    {
        class YesNoDialog : IModalWindow
        {
            /// <summary>
            /// Null until Show runs; afterwards true for Yes and false for any other result.
            /// </summary>
            private bool? _dialogResult;
            public string Title { get; set; }
            public string Body { get; set; }
            public MessageBoxIcon Icon { get; set; }

            public bool? DialogResult => _dialogResult;


            public void Show()
            {
                var result = MessageBox.Show(Body, Title, MessageBoxButtons.YesNo, Icon);
                _dialogResult = result == System.Windows.Forms.DialogResult.Yes;
            }

            public void Dispose()
            {

            }

        }

        public IModalWindow GetAskYesNoDialog(string title, string text)
        {
            var dialogo = new YesNoDialog
            {
                Title = title,
                Body = text,
                Icon = MessageBoxIcon.Question
            };
            return dialogo;
        }

        /// <summary>
        /// The same yes/no box as GetAskYesNoDialog, differing only in its exclamation icon.
        /// </summary>
        public IModalWindow GetAskDelete(string title, string text)
        {
            var dialogo = new YesNoDialog
            {
                Title = title,
                Body = text,
                Icon = MessageBoxIcon.Exclamation
            };

            return dialogo;
        }

        public void ShowAsteriskMessage(string title, string text)
        {
            // Blocks until the user presses OK, and nothing is returned.
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
