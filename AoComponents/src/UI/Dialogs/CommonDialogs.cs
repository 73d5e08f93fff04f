/*
 * Creates a new text input dialog on every call, either without a validator or built with the
 * given one.
 */
using AoComponents.UI.Dialogs;
using TelveRel.Localization;

namespace AoComponents.UI.Dialogs
{
    public class CommonDialogs : ICommonDialogs
    {
        public ITextInputDialog GetTextInput()
        {
            return new TextInputDialog();
        }

        public ITextInputDialog GetTextInput(ITextInputValidator validator)
        {
            return new TextInputDialog(validator);
        }
    }
}
