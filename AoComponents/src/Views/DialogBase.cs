/*
 * A base dialog that raises property-change notifications and shows validation messages beside
 * mapped controls. On Load, subclasses fill a field-name-to-control map through OnErrorMapping.
 * Whenever Errors is set to a dictionary that differs from the current one, each mapped control is
 * given the first message for its field, or has its error cleared. The error provider belongs to
 * the component container and is disposed with it.
 */
using TelveRel;
using TelveRel.Winforms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views
{
    public class DialogBase : TelveRel.Winforms.DialogBase, INotifyPropertyChanged, IHasErrorFields
    {
        private IContainer components;
        /// <summary>
        /// Maps a field name to its messages. Only the first message of each field is shown.
        /// Setting the same instance again is ignored by SetProperty, so changing it in place does
        /// not refresh the controls.
        /// </summary>
        private IDictionary<string, string[]> _errors = new Dictionary<string, string[]>();
        /// <summary>
        /// Filled only by OnErrorMapping overrides during Load.
        /// </summary>
        private Dictionary<string, Control> _fieldControlMap = new Dictionary<string, Control>();
        private ErrorProvider _errorProvider = new ErrorProvider();
        public event PropertyChangedEventHandler PropertyChanged;
        #region Properties
        protected IDialogNavigator DialogNavigator
        {
            get
            {
                // Resolved again on every access and never cached.
                return IocContainer.Current.Resolve<IDialogNavigator>("");
            }
        }

        protected IUserDialogService UserDialogs
        {
            get
            {
                return IocContainer.Current.Resolve<IUserDialogService>("");
            }
        }
        #endregion
        #region Constructors
        protected DialogBase() : base()
        {
            this.components = new System.ComponentModel.Container();
            // Registering the provider here lets Dispose release it with the container.
            components.Add(_errorProvider);
            // Mapping is deferred to Load, which runs after subclass constructors have finished.
            this.Load += DialogBase_Load;
        }
        #endregion
        #region Life
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns false without raising anything when the values are equal. Otherwise it stores
        /// the value and runs onChanged before PropertyChanged. For Errors, this means the controls
        /// are updated before listeners are notified.
        /// </summary>
        protected bool SetProperty<T>(ref T backendValue, T value, [global::System.Runtime.CompilerServices.CallerMemberName] string propName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backendValue, value))
                return false;

            backendValue = value;
            if (onChanged != null)
                onChanged();

            OnPropertyChanged(propName);
            return true;
        }

        protected override void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DialogBase
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "DialogBase";
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Process dictionary mapping in all mapped fields
        /// </summary>
        private void ProcessErrorsMapping()
        {
            foreach (KeyValuePair<string, Control> item in _fieldControlMap)
            {
                SetErrorForControlIfExists(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Handler for override property propName - Control
        /// </summary>
        /// <param name="fieldControlMap"></param>
        protected virtual void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
        {
        }

        /// <summary>
        /// Set error in Control from property name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="control"></param>
        protected void SetErrorForControlIfExists(string fieldName, Control control)
        {
            if (_errors.ContainsKey(fieldName))
            {
                // For errors {"Name": ["Required", "Too short"]}, the control mapped to "Name"
                // shows "Required". An empty array yields null, which clears the error.
                _errorProvider.SetError(control, _errors[fieldName].FirstOrDefault());
            }
            else
            {
                _errorProvider.SetError(control, null);
            }
        }
        #endregion

        #region Implements
        public IDictionary<string, string[]> Errors
        {
            get { return _errors; }
            set
            {
                SetProperty(ref _errors, value, propName: nameof(Errors), onChanged: this.ProcessErrorsMapping);
            }
        }

        #endregion

        #region Events
        private void DialogBase_Load(object sender, EventArgs e)
        {
            // Clearing first means a repeated Load does not keep stale entries from an earlier
            // mapping.
            _fieldControlMap.Clear();
            this.OnErrorMapping(_fieldControlMap);
        }
        #endregion
    }
}
