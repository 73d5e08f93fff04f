/*
 * Connects controllers to Windows Forms views through MvcAssembler, either as a modal dialog or by
 * pairing with an existing view.
 */
using System.Windows.Forms;
using TelveRel.Winforms;

namespace TelveRel.Extensions
{
    public static class ControllersExtensions
    {
        public static bool ShowAsFormDialog<TDialog>(this IController<TDialog> controller) where TDialog : IDialogView
        {
            using (var form = MvcAssembler.BuildForm<TDialog>(controller))
            {
                // The form is disposed as soon as the modal call returns, and any result other
                // than OK, Cancel included, gives false.
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        public static void AssembleWithView<TView>(this IController<TView> controller, TView view) where TView : class, IView
        {
            MvcAssembler.Assemble<TView, IController<TView>>(view, controller);
        }
    }
}
