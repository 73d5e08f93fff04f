using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AoComponents.Views
{
    /// <summary>
    /// Base of the pages and panels: what Views/DialogBase adds to dialogs (property change
    /// notification and the errors shown beside the fields), for user controls.
    /// </summary>
    public class UserControlBase : TelveRel.Winforms.UserControlBase, INotifyPropertyChanged, IHasErrorFields
    {
        private IDictionary<string, string[]> _errors = new Dictionary<string, string[]>();
        private readonly Dictionary<string, Control> _fieldControlMap = new Dictionary<string, Control>();
        private readonly ErrorProvider _errorProvider = new ErrorProvider();

        public event PropertyChangedEventHandler PropertyChanged;

        public UserControlBase()
        {
            Load += UserControlBase_Load;
        }

        public IDictionary<string, string[]> Errors
        {
            get { return _errors; }
            set { SetProperty(ref _errors, value, nameof(Errors), ProcessErrorsMapping); }
        }

        protected bool SetProperty<T>(ref T backendValue, T value, [CallerMemberName] string propName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backendValue, value))
                return false;

            backendValue = value;
            onChanged?.Invoke();
            OnPropertyChanged(propName);
            return true;
        }

        protected virtual void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Pages add here the control beside which each field's error is shown.
        /// </summary>
        protected virtual void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
        {
        }

        private void ProcessErrorsMapping()
        {
            foreach (var item in _fieldControlMap)
            {
                string[] errors;
                _errorProvider.SetError(item.Value, _errors != null && _errors.TryGetValue(item.Key, out errors) ? errors.FirstOrDefault() : null);
            }
        }

        private void UserControlBase_Load(object sender, EventArgs e)
        {
            // Mono gives a binding whose source is a control (the page or one of its controls) no
            // first value, only later changes: each takes the value its source has now.
            foreach (var binding in Descendants(this).SelectMany(c => c.DataBindings.Cast<Binding>()).ToArray())
                binding.ReadValue();
            _fieldControlMap.Clear();
            OnErrorMapping(_fieldControlMap);
            ProcessErrorsMapping();
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _errorProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
