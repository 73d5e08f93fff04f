/*
 * Abstract base for audio configuration page controllers bound to an IAudioView. It holds the
 * device configurator and a change flag, and derived classes fill the view and decide what counts
 * as a change. Assigning Configurator always runs OnConfiguratorChanged, which by default clears
 * HasChanges, so overrides should call the base first.
 */
using System;
using TelveRel;
using AoComponents.Views;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public abstract class AudioController : BaseViewController<IAudioView>
    {
        IConfigurator _configurator;
        bool _hasChanges;

        /// <summary>
        ///     Se encarga de escribir en la vista si la configuracion ha cambiado
        /// </summary>
        public abstract void RefrescarCambios();

        #region IConfigurationPage

        public event EventHandler DisplayNameChanged;
        public event EventHandler HasChangesChanged;

        public IConfigurator Configurator
        {
            get => _configurator;
            set
            {
                _configurator = value;
                OnConfiguratorChanged();
            }
        }

        public string DisplayName => ResourceManager.GetString("ConfiguracionDispositivoFrm._tabaudio.text");

        public bool HasChanges
        {
            get => _hasChanges;
            protected set
            {
                // The early return means HasChangesChanged fires only on a real transition, never
                // when the same value is assigned twice.
                if (_hasChanges == value)
                {
                    return;
                }

                _hasChanges = value;
                HasChangesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// This throws unless a derived class overrides it, so callers should offer this action
        /// only for controllers that support it.
        /// </summary>
        public virtual void EditarRelacionSonometro()
        {
            // si la clase hija no implementa este método es que no soporta establecerlo
            throw new InvalidOperationException("No se puede editar la relacion para este dispositivo");
        }

        protected virtual void OnConfiguratorChanged()
        {
            HasChanges = false;
        }

        protected void OnDisplayNameChanged(EventArgs e)
        {
            var handler = DisplayNameChanged;
            handler?.Invoke(this, e);
        }
    }
}
