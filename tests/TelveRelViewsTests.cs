/*
 * Checks the TelveRel view plumbing. ViewLocator maps a controller type to its view type,
 * MvcAssembler builds a view and joins it to its controller, DialogBase handles property changes
 * and closing, WindowManager hides closed MDI children, and MultiLocker locks per key. The nested
 * types give the locator this assembly to search: a view found only through its interface, two
 * views sharing one interface, a child controller with the Parent tip, and a controller with no
 * view. The WindowManager test puts the global manager back afterwards so later tests find it as
 * before.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Tools;
using TelveRel.Winforms;
using Xunit;

namespace DortaLix.Tests
{
    public class TelveRelViewsTests
    {
        // A controller whose view has another name, as EditorEventosController is shown by
        // EdicionEventoDialog: only the view interface joins them.
        public interface IEditorPruebaView : IDialogView { }
        public class EditorPruebaController : BaseViewController<IEditorPruebaView> { }
        /// <summary>
        /// Controlador exposes the joined controller; CambiosDeControlador counts each change, and
        /// one assembly gives 1.
        /// </summary>
        public class EdicionPruebaDialog : DialogBase, IEditorPruebaView
        {
            public object Controlador => InnerController;
            public int CambiosDeControlador;
            protected override void OnInnerControllerChanged() { CambiosDeControlador++; }
        }

        // Two views implement the same interface; the name rule picks the one named after the controller.
        public interface IPaginaPruebaView : IView { }
        /// <summary>
        /// Also implements IPaginaPruebaView, but its name does not match the controller, so the
        /// locator has to skip it.
        /// </summary>
        public class OtraPaginaPruebaPage : DialogBase, IPaginaPruebaView { }
        public class PaginaPruebaPage : DialogBase, IPaginaPruebaView { }
        public class PaginaPruebaController : BaseViewController<IPaginaPruebaView> { }
        // Named after its base class through the Parent tip, as the audio controllers share AudioPage.
        [ViewResolverTip(ViewResolverTip.Parent)]
        public class PaginaPruebaHijaController : PaginaPruebaController { }
        // No view by name and no view interface.
        public class HuerfanoController { }

        [Fact]
        public void ViewLocator_FindsTheViewOfAControllerWhoseViewHasAnotherName()
        {
            // The locator searches only the types of this test assembly.
            var locator = new ViewLocator(GetType().Assembly);

            Assert.Equal(typeof(EdicionPruebaDialog), locator.ResolveViewType(typeof(EditorPruebaController)));
            // ResolveViewAndCreate also builds an instance; it is cast to Form only so it can be
            // disposed.
            using ((Form)locator.ResolveViewAndCreate(typeof(EditorPruebaController))) { }
        }

        [Fact]
        public void ViewLocator_NameRuleComesFirst_ParentTipUsesTheBaseName_AndAMissingViewFails()
        {
            var locator = new ViewLocator(GetType().Assembly);

            Assert.Equal(typeof(PaginaPruebaPage), locator.ResolveViewType(typeof(PaginaPruebaController)));
            // The child controller resolves to the view named after its base class.
            Assert.Equal(typeof(PaginaPruebaPage), locator.ResolveViewType(typeof(PaginaPruebaHijaController)));
            // A controller with neither a named view nor a view interface throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => locator.ResolveViewType(typeof(HuerfanoController)));
        }

        [Fact]
        public void MvcAssembler_BuildsTheViewAndJoinsItToItsController()
        {
            var controller = new EditorPruebaController();

            using (var form = MvcAssembler.BuildForm<IEditorPruebaView>(controller))
            {
                var dialog = Assert.IsType<EdicionPruebaDialog>(form);
                Assert.Same(controller, dialog.Controlador);
                Assert.Same(dialog, controller.View);
                // The controller changed exactly once while the form was built.
                Assert.Equal(1, dialog.CambiosDeControlador);

                // A new view takes the controller; the old one lets it go.
                var otra = new EdicionPruebaDialog();
                // Joining another view moves the controller over and clears the first view's
                // Controlador.
                MvcAssembler.Assemble(otra, controller);
                Assert.Null(dialog.Controlador);
                Assert.Same(controller, otra.Controlador);
                // Disposed by hand because it is not inside the using block.
                otra.Dispose();
            }
        }

        public class DialogoPropiedades : DialogBase
        {
            private int _valor;
            public int Cambios;
            public List<string> Notificadas = new List<string>();
            /// <summary>
            /// SetProperty stores the value and runs the callback, and the test below shows both
            /// happen only when the value changes.
            /// </summary>
            public int Valor { get { return _valor; } set { SetProperty(ref _valor, value, () => Cambios++); } }
            protected override void OnPropertyChanged(string propName) { Notificadas.Add(propName); }
        }

        [Fact]
        public void DialogBase_SetPropertyRunsOnChangedOnlyOnChange_AndCloseTrueIsOk()
        {
            using (var dialogo = new DialogoPropiedades())
            {
                dialogo.Valor = 3;
                dialogo.Valor = 3;
                // Setting 3 a second time changes nothing: Cambios stays 1 and "Valor" is notified
                // once.
                Assert.Equal(1, dialogo.Cambios);
                Assert.Equal(new[] { "Valor" }, dialogo.Notificadas);

                dialogo.Show();
                // Close(true) closes the dialog with DialogResult OK.
                dialogo.Close(true);
                Assert.Equal(DialogResult.OK, dialogo.DialogResult);
            }
        }

        [Fact]
        public void WindowManager_HidesAWindowTheUserCloses_AndLetsTheShellClose()
        {
            // The current shell, if any, is kept so the finally block can restore it.
            var anterior = WindowManager.Current?.Shell;
            var shell = new Form { IsMdiContainer = true };
            shell.Show();
            WindowManager.Initialize(shell);
            var hijo = new Form();
            try
            {
                WindowManager.Current.AddMdi(hijo, true);
                hijo.Close();
                // Closing the child only hides it; it stays usable and can be shown again.
                Assert.False(hijo.IsDisposed);
                Assert.False(hijo.Visible);

                WindowManager.Current.Show(hijo);
                shell.Close();
                // The hidden child does not stop the shell from closing, and the shell is then
                // disposed.
                Assert.True(shell.IsDisposed);
            }
            finally
            {
                shell.Dispose();
                // The tests after this one find the manager as it was: over the earlier shell, or none.
                if (anterior == null)
                    typeof(WindowManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                else
                    WindowManager.Initialize(anterior);
            }
        }

        [Fact]
        public void MultiLocker_SerialisesWorkOnOneKeyAndNotAcrossKeys()
        {
            var locker = new MultiLocker<string>();
            var dentro = new ManualResetEventSlim();
            var soltar = new ManualResetEventSlim();
            // This thread holds the lock on "a.xml" until soltar is set; dentro tells the test it
            // is inside.
            var hilo = new Thread(() =>
            {
                using (locker.GetLock("a.xml"))
                {
                    dentro.Set();
                    soltar.Wait();
                }
            });
            hilo.Start();
            dentro.Wait();

            // Another key is free while "a.xml" is held.
            var otraClave = new Thread(() => { using (locker.GetLock("b.xml")) { } });
            otraClave.Start();
            // A lock on "b.xml" is taken and released within 5 s while "a.xml" is still held.
            Assert.True(otraClave.Join(5000));

            // The same key waits until the holder lets go.
            var mismaClave = new Thread(() => { using (locker.GetLock("a.xml")) { } });
            mismaClave.Start();
            // A second lock on "a.xml" is still blocked after 300 ms.
            Assert.False(mismaClave.Join(300));
            soltar.Set();
            // Once the holder lets go, the waiting thread gets the lock and finishes.
            Assert.True(mismaClave.Join(5000));
            hilo.Join();
        }
    }
}
