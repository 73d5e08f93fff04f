using TelveRel;

namespace AoComponents.UI.Dialogs
{
    /// <summary>
    /// Asks for one line of text; Data holds the text.
    /// </summary>
    public interface ITextInputDialog : IModalWindow<string>
    {
        string Caption { get; set; }
        string Title { get; set; }
        int InputMaxLength { get; set; }
    }
}
