/*
 * Creates ask-yes-no and ask-delete dialogs and shows an asterisk message from a title and text.
 */
namespace TelveRel
{
	public interface IUserDialogService
	{
		IModalWindow GetAskYesNoDialog(string title, string text);
		IModalWindow GetAskDelete(string title, string text);

		void ShowAsteriskMessage(string title, string text);
	}
}
