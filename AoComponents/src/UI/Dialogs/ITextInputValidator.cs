namespace AoComponents.UI.Dialogs
{
    /// <summary>
    /// Checks the text typed in a text input dialog; null means it is valid.
    /// </summary>
    public interface ITextInputValidator
    {
        string GetTextError(string text);
    }
}
