using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelveRel.Localization;

namespace TelveRel.Winforms
{
    /// <summary>
    /// Base class for winforms user controls.
    /// </summary>
    public class UserControlBase : UserControl, ILifetimeFinalizer
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The event handler that notifies when the user control has received focus.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// The event handler tath notifies when the user control has moved the focus away from the it.
        /// </summary>
        public event EventHandler Deactivate;

        /// <summary>
        /// The event handler that notifies when the user control will become disposed.
        /// </summary>
        public event EventHandler Finalizing;

        static UserControlBase()
        {
            // Under Mono, bindings to the views and their controllers follow INotifyPropertyChanged.
            Bindings.NotifyPropertyChangedEvents.Register();
        }

        /// <summary>
        /// Constructs a new instance of UserControlBase, automatically registering finalization event handling.
        /// </summary>
        public UserControlBase()
        {
            // Disposed is raised from base.Dispose after components are released, and only on
            // explicit disposal, so Finalizing never fires from the finalizer thread.
            Disposed += this_Disposed;
        }

        private void this_Disposed(object sender, EventArgs e)
        {
            Finalizing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Return the string resource service if available, or a dumb version that does not translate strings if this
        /// control is constructed in design mode.
        /// </summary>
        protected IStringResources ResourceManager
        {
            get
            {
                // The designer sites the control and has no container set up, so it gets a
                // non-translating resource. A new lookup happens on every access; nothing is
                // cached.
                if (!DesignMode)
                    return IocContainer.Current.Resolve<IStringResources>("");
                return new DumbStringResource();
            }
        }

        /// <summary>
        /// Sets the focus into the current form, notifying the user control it just received it.
        /// </summary>
        public virtual void Activate()
        {
            // Activated is raised only if focus actually enters the control; no event is raised if
            // it already has focus.
            Select();
        }

        /// <summary>
        /// This snippet is designed to be called upon culture change to refresh all text in the screen.
        /// </summary>
        protected virtual void LoadCultureResources() { }

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            // Texts are loaded before base.OnLoad so Load event handlers already see translated
            // text.
            LoadCultureResources();

            base.OnLoad(e);
        }

        /// <inheritdoc/>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // Raised after base.OnEnter, so Enter handlers run before Activated handlers.
            Activated?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // Raised after base.OnLeave, so Leave handlers run before Deactivate handlers.
            Deactivate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears all bindings for a given object. The object must have been set as a data source of a binding, because
        /// we need the currency manager in order to get the control that is binding this data.
        /// </summary>
        /// <param name="source">The data source to clear the bindings for.</param>
        protected void ClearBindingsForSource(object source)
        {
            // A null source is ignored, since the binding context cannot look it up.
            if (source == null) return;
            // Each control bound to this source has a Binding in the manager's list. Clearing that
            // control's DataBindings also removes its bindings to any other source.
            var currencyManager = BindingContext[source];
            var bindings = new Binding[currencyManager.Bindings.Count];
            currencyManager.Bindings.CopyTo(bindings, 0);
            foreach (Binding b in bindings)
                b.Control?.DataBindings.Clear();
        }

        /// <summary>
        /// Return the translated string for the specified non-formatted string name.
        /// </summary>
        /// <param name="name">Name of the string in the resources file for the current culture.</param>
        /// <returns>The translated string.</returns>
        protected string GetString(string name)
        {
            return ResourceManager.GetString(name);
        }

        /// <summary>
        /// Returns a translated formatted string.
        /// </summary>
        /// <param name="name">Name of the string in the resources file for the current culture.</param>
        /// <param name="args">Arguments to format the string.</param>
        /// <returns>The translated string where formatting codes have been parsed.</returns>
        protected string GetString(string name, params Object[] args)
        {
            return ResourceManager.GetString(name, args);
        }

        /// <summary>
        /// The struct and IConvertible constraints are the closest this language version gets to
        /// restricting T to enums.
        /// </summary>
        protected ValueStringSource<T> GetBindableFromEnum<T>() where T : struct, IConvertible
        {
            return ResourceManager.GetBindableFromEnum<T>();
        }

        protected string GetStringEnum<T>(T value) where T : struct, IConvertible
        {
            return ResourceManager.GetStringEnum(value);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
