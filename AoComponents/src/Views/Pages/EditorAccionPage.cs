/*
 * Base page that holds one AccionProgramacion for editing. Subclasses override the two hooks to
 * refresh their controls when Accion is replaced. They call OnAccionEdited to raise AccionEdited
 * after the user alters the action.
 */
#region

using AoComponents.Localization;
using AoComponents.Model.Programaciones;
using System;
using System.Windows.Forms;

#endregion

namespace AoComponents.Views.Pages
{
    public class EditorAccionPage : UserControl
    {
        #region Fields

        private StringResourceManager _resources;
        private AccionProgramacion _accionCambioVolumen;

        #endregion Fields

        #region Constructors

        public EditorAccionPage()
        {
            _resources = new StringResourceManager();
        }

        #endregion Constructors

        #region Events

        public event EventHandler AccionEdited;

        #endregion Events

        #region Properties

        public virtual AccionProgramacion Accion
        {
            get
            {
                return _accionCambioVolumen;
            }
            set
            {
                // Assigning a value that == treats as equal does nothing, so neither hook runs and
                // subclass controls are not reloaded.
                if (_accionCambioVolumen == value)
                {
                    return;
                }

                // OnAccionChanging runs while the field still holds the old action, and
                // OnAccionChanged runs after the new one is stored.
                OnAccionChanging();
                _accionCambioVolumen = value;
                OnAccionChanged();
            }
        }

        #endregion Properties

        #region Other members

        protected virtual void OnAccionChanged()
        {
        }

        protected virtual void OnAccionChanging()
        {
        }

        protected void OnAccionEdited()
        {
            // With no handler attached the event is null, and invoking it would throw
            // NullReferenceException.
            if (AccionEdited != null)
                AccionEdited(this, EventArgs.Empty);
        }

        protected string GetString(string name)
        {
            return _resources.GetString(name);
        }

        #endregion Other members
    }
}
