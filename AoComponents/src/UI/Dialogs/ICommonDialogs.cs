namespace AoComponents.UI.Dialogs
{
    /// <summary>
    /// Builds the dialogs that many screens use.
    /// </summary>
    public interface ICommonDialogs
    {
        ITextInputDialog GetTextInput();
        ITextInputDialog GetTextInput(ITextInputValidator validator);
    }
}
