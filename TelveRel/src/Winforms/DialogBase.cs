using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TelveRel.Localization;

namespace TelveRel.Winforms
{
    /// <summary>
    /// Base class for winforms dialogs that are the view of a controller; the twin of
    /// UserControlBase for forms.
    /// </summary>
    public class DialogBase : Form, IDialogView, ILifetimeFinalizer
    {
        private object _innerController;

        static DialogBase()
        {
            // Under Mono, bindings to the views and their controllers follow INotifyPropertyChanged.
            Bindings.NotifyPropertyChangedEvents.Register();
        }

        /// <summary>
        /// The event handler that notifies when the dialog will become disposed.
        /// </summary>
        public event EventHandler Finalizing;

        public DialogBase()
        {
            Disposed += (s, e) => Finalizing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The controller handed in by SetController; null again once DisposeController has run.
        /// </summary>
        protected object InnerController
        {
            get { return _innerController; }
        }

        /// <summary>
        /// Return the string resource service, or a dumb version that does not translate strings
        /// in design mode.
        /// </summary>
        protected IStringResources ResourceManager
        {
            get
            {
                if (!DesignMode)
                    return IocContainer.Current.Resolve<IStringResources>("");
                return new DumbStringResource();
            }
        }

        /// <summary>
        /// Called by the controller when it takes this dialog as its view.
        /// </summary>
        public virtual void SetController(object controller)
        {
            if (ReferenceEquals(_innerController, controller))
                return;

            _innerController = controller;
            OnInnerControllerChanged();
        }

        /// <summary>
        /// Called by the controller when it lets this dialog go.
        /// </summary>
        public virtual void DisposeController()
        {
            _innerController = null;
        }

        protected virtual void OnInnerControllerChanged() { }

        /// <summary>
        /// This snippet is designed to be called upon culture change to refresh all text in the screen.
        /// </summary>
        protected virtual void LoadCultureResources() { }

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            // Texts are loaded before base.OnLoad so Load event handlers already see translated text.
            LoadCultureResources();

            base.OnLoad(e);
        }

        /// <summary>
        /// Closes the dialog with OK when result is true, with Cancel otherwise.
        /// </summary>
        public void Close(bool result)
        {
            DialogResult = result ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Stores the value; when it differs from the stored one, runs onChanged and reports the
        /// change through OnPropertyChanged.
        /// </summary>
        protected bool SetProperty<T>(ref T backendValue, T value, Action onChanged, [CallerMemberName] string propName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backendValue, value))
                return false;

            backendValue = value;
            onChanged?.Invoke();
            OnPropertyChanged(propName);
            return true;
        }

        /// <summary>
        /// Derived dialogs that raise PropertyChanged do it here.
        /// </summary>
        protected virtual void OnPropertyChanged(string propName) { }

        /// <summary>
        /// Clears the bindings of every control bound to the given object, found through the
        /// object's binding manager. The list is copied first because clearing removes from it.
        /// </summary>
        protected void ClearBindingsForSource(object source)
        {
            if (source == null) return;
            foreach (Binding b in BindingContext[source].Bindings.Cast<Binding>().ToList())
                b.Control.DataBindings.Clear();
        }

        protected string GetString(string name)
        {
            return ResourceManager.GetString(name);
        }

        protected string GetString(string name, params Object[] args)
        {
            return ResourceManager.GetString(name, args);
        }

        protected ValueStringSource<T> GetBindableFromEnum<T>() where T : struct, IConvertible
        {
            return ResourceManager.GetBindableFromEnum<T>();
        }
    }
}
