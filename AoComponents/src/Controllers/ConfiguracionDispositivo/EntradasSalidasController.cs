/*
 * Shows a device's relays and digital sensors for editing and writes edits back through whichever
 * interfaces the configurator implements. Setting Configurator or a new view reloads View.Reles
 * and View.Sensores from fresh model objects built from the configurator. Each object carries its
 * alias from SensorNameProvider and, for relays, its voice-call flag. HasChanges holds no state:
 * each read rebuilds those arrays and compares them with the view's, and RefrescarCambios only
 * raises HasChangesChanged so listeners read it again. AplicarCambios sends sensor activations,
 * relay rest states, aliases and relay voice-call flags keyed by name, each step only when the
 * configurator supports it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AoComponents.Model.IO;
using AoComponents.Services;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using TelveRel;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.IO;
using Sensor = AoComponents.Model.IO.DigitalSensor;
using Relay = AoComponents.Model.IO.Relay;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    /// Page for relay rest states, sensor activations, their aliases and relay use in voice calls.
    /// </summary>
    public class EntradasSalidasController : BaseViewController<IEntradasSalidasView>, IEntradasSalidasController
    {
        /// <summary>
        /// Empty arrays returned when the device has no relays or sensors, so comparisons and
        /// binding never see null.
        /// </summary>
        private static readonly Relay[] DefaultRelayRestStates = new Relay[0];
        private static readonly Sensor[] DefaultSensorActivations = new Sensor[0];
        /// <summary>
        /// Resolved through the service locator when the controller is constructed; the sensor
        /// ToModel and GetRelayRestStates read aliases from it, and GuardarAlias writes them.
        /// </summary>
        public ISensorNameProvider SensorNameProvider = ServiceLocator.Instancia().Resolve<ISensorNameProvider>();
        
        private IConfigurator _configurator;

        #region IConfiguracionPage implementation
        
        public event EventHandler DisplayNameChanged;
        public event EventHandler HasChangesChanged;

        public IConfigurator Configurator
        {
            get => _configurator;
            set
            {
                // Stored before loading so CargarDatosEnVista and the Get methods see the new
                // configurator; with no view yet the load returns early and OnViewChanged fills it
                // later.
                _configurator = value;
                OnConfiguratorChanged();
            }
        }
        
        public string DisplayName
        {
            get { return ResourceManager.GetString("ConfiguracionDispositivoFrm._tabES.Text"); }
        }

        public bool HasChanges
        {
            get {
                // Rebuilt from the configurator on each read, so it also queries aliases and relay
                // state again. Lists are compared in order, by state, by alias and by use in calls.
                return !GetRelayRestStates().SequenceEqual(View.Reles, RelayEqualityComparer.ForRestState)
                    || !GetRelayRestStates().Select(r => r.IsUsedInVoip).SequenceEqual(View.Reles.Select(r => r.IsUsedInVoip))
                    || !GetSensorActivations().SequenceEqual(View.Sensores, DigitalSensorEqualityComparer.ForActivation)
                    
                    || !GetRelayRestStates().SequenceEqual(View.Reles, RelayEqualityComparer.ForAlias)
                    || !GetSensorActivations().SequenceEqual(View.Sensores, DigitalSensorEqualityComparer.ForAlias)
                    ;
            }
        }
        
        public CambioConfiguracionResult AplicarCambios()
        {
            // Returns SinCambios without touching the device when the arrays rebuilt by HasChanges
            // match the view.
            if (!HasChanges)
                return CambioConfiguracionResult.SinCambios;

            if (_configurator is IHasDigitalSensors hasSensors)
            {
                // ToDictionary throws on duplicate names.
                hasSensors.SetSensorActivations(View.Sensores.ToDictionary(s => s.Name, r => r.Activation));
                
                // Aliases are stored by name through the name provider, not on the device.
                GuardarAlias(View.Sensores.ToDictionary(s => s.Name, s => s.Alias));
            }
            
            if (_configurator is IHasRelays hasRelays)
            {
                // Relay aliases are saved after sensor aliases, through the same provider keyed
                // only by name.
                hasRelays.SetRelayRestStates(View.Reles.ToDictionary(r => r.Name, r => r.RestState));
                
                GuardarAlias(View.Reles.ToDictionary(r => r.Name, r => r.Alias));
            }

            // Runs whether or not IHasRelays matched; for a player without IHasRelays, View.Reles
            // was loaded from the empty DefaultRelayRestStates, so an empty dictionary is sent.
            if (_configurator is IPlayerConfigurator player)
            {
                // Every relay is sent, including those with CanBeUsedInVoip false, which go as
                // false.
                player.SetVoipRelaysActivations(View.Reles.ToDictionary(r => r.Name, r => r.IsUsedInVoip));
            }
            
            return CambioConfiguracionResult.Aplicados;
        }

        public bool EsAplicableADispositivo(IConfigurator configurator)
        {
            // Devices with neither relays nor sensors get no page; being a player alone is not
            // enough.
            return configurator is IHasRelays || configurator is IHasDigitalSensors;
        }

        public void RefrescarCambios()
        {
            // HasChanges is computed on read, so this only tells listeners to read it again;
            // nothing in the view is validated here.
            HasChangesChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }
        
        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            CargarDatosEnVista();
        }

        private static Relay ToModel(IRelay relay)
        {
            // CanBeUsedInVoip, IsUsedInVoip and Alias are left unset here; GetRelayRestStates
            // fills them afterwards.
            return new Relay
            {
                Name = relay.Name,
                IsActive = relay.IsActive,
                RestState = relay.RestState,
            };
        }
        
        private void CargarDatosEnVista()
        {
            // Both a new Configurator and a new view trigger this load; whichever arrives first
            // returns here.
            if (View==null || Configurator==null) return;

            CargarDatosDeRelesEnVista();
            CargarDatosDeSensoresEnVista();
        }

        private void CargarDatosDeSensoresEnVista()
        {
            View.Sensores = GetSensorActivations();
        }

        private void CargarDatosDeRelesEnVista()
        {
            View.Reles = GetRelayRestStates();

            if (Configurator is IHasRelays relaysConfig)
            {
                View.SoportaRelesVoIP = relaysConfig.HasSupport(RelayFeatures.ActivationOnVoipFromMicrophone);
                View.SoportaRelesMensajeDesdeMicrofono = relaysConfig.HasSupport(RelayFeatures.ActivationOnMessageFromMicrophone);
            }
            else
            {
                View.SoportaRelesVoIP = false;
                View.SoportaRelesMensajeDesdeMicrofono = false;
            }
        }

        private Relay[] GetRelayRestStates()
        {
            if (Configurator is IHasRelays relaysConfig)
            {
                // ToArray makes the list concrete so the loop's assignments stay on the returned
                // objects; a lazy Select would build fresh relays on each enumeration.
                var relays = relaysConfig.Relays.Select(ToModel).ToArray();
                foreach (var relay in relays)
                {
                    // Example: a player listing relay R1 as true gives CanBeUsedInVoip and
                    // IsUsedInVoip true; a non-player gives null, so both are false.
                    var isUsedInVoip = IsRelayUsedInVoip(relay.Name);
                    // A null result means the relay has no voice-call entry; such relays cannot be
                    // used in calls.
                    relay.CanBeUsedInVoip = isUsedInVoip != null;
                    relay.IsUsedInVoip = isUsedInVoip ?? false;
                    relay.Alias = SensorNameProvider.GetAlias(relay.Name);
                }
                return relays;
            }
            return DefaultRelayRestStates;
        }

        private Sensor[] GetSensorActivations()
        {
            if (_configurator is IHasDigitalSensors sensorsConfig)
            {
                return sensorsConfig.Sensors.Select(ToModel).ToArray();
            }
            return DefaultSensorActivations;
        }

        private void GuardarAlias(Dictionary<string, string> sensorNamesAndAlias)
        {
            foreach (var key in sensorNamesAndAlias.Keys)
            {
                var alias = sensorNamesAndAlias[key];
                // A blank or whitespace alias deletes the stored alias instead of saving it.
                if (string.IsNullOrWhiteSpace(alias))
                {
                    SensorNameProvider.RemoveAlias(key);
                }
                else
                {
                    SensorNameProvider.SetAlias(key, alias);
                }
            }
        }

        /// <summary>
        /// Returns the stored flag, or null when the device is not a player or does not list the
        /// relay.
        /// </summary>
        private bool? IsRelayUsedInVoip(string relayName)
        {
            if(_configurator is IPlayerConfigurator player)
            {
                if (player.VoipRelayActivations.ContainsKey(relayName))
                    return player.VoipRelayActivations[relayName];

                return null;
            }
            return null;
        }
        
        private void OnConfiguratorChanged()
        {
            // Only reloads the view; unlike the audio pages nothing is cached and no change flag
            // is reset, because HasChanges is recomputed on every read.
            CargarDatosEnVista();
        }

        /// <summary>
        /// An instance method, unlike the relay ToModel, because it reads the alias from
        /// SensorNameProvider while building the sensor.
        /// </summary>
        private Sensor ToModel(IDigitalSensor sensor)
        {
            return new Sensor
            {
                Name = sensor.Name,
                IsActive = sensor.IsActive,
                Activation = sensor.Activation,
                Alias = SensorNameProvider.GetAlias(sensor.Name)
            };
        }
    }
}
