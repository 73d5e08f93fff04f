/*
 * Supplies the password prompt and the failure notice used by the auth service, using modal
 * WinForms dialogs whose texts all come from the string resources.
 */
using AoComponents.UI.Dialogs;
using TelveRel.Localization;
using System.Windows.Forms;

namespace AoComponents.Services.Auth
{
    public class WinformsAuthService : IAuthMethod
    {
        private readonly IStringResources _resources;

        public WinformsAuthService(IStringResources resources)
        {
            if (resources == null)
                throw new System.NullReferenceException("No IStringResources defined");
            _resources = resources;
        }

        public IAuthMethodResponse RequestPassword()
        {
            // The using block disposes the dialog once its password has been copied into the
            // response.
            using (PasswordInputDialog inputDialog = new PasswordInputDialog())
            {
                inputDialog.Mensaje = this._resources.GetString("SecureForm.ConfirmarPasswordLannetor.text");
                inputDialog.Text = this._resources.GetString("SecureForm.ConfirmarPasswordLannetor.title");
                inputDialog.StartPosition = FormStartPosition.CenterScreen;

                var result = inputDialog.ShowDialog();

                // Only DialogResult.Cancel counts as cancelling; any other result returns whatever
                // was typed, including an empty string.
                if (result == DialogResult.Cancel)
                    return new Response() { Canceled = true };
                else
                    return new Response() { Password = inputDialog.Password };
            }
        }

        /// <summary>
        /// Blocks until the user closes the error box.
        /// </summary>
        public void NotifyAuthFailed() => MessageBox.Show(this._resources.GetString("secureForm.MessageBox.ErrorAcceso.text"),
                        this._resources.GetString("secureForm.MessageBox.ErrorAcceso.title"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error
                    );

        private class Response : IAuthMethodResponse
        {
            public bool Canceled { get; set; }
            /// <summary>
            /// Defaults to an empty string, so a cancelled response never carries a null password.
            /// </summary>
            public string Password { get; set; } = "";
        }
    }
}
