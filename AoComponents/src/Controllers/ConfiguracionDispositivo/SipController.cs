/*
 * Edits a player's SIP parameters as a configuration page. Setting Configurator keeps the player's
 * current parameters as _original, loads them into the view and clears HasChanges.
 * RefrescarCambios rebuilds a SipParameters from the view, validates it and compares it with
 * _original to set HasChanges and HasErrors. Each of those raises its event only when its value
 * actually changes. AplicarCambios sends the view's parameters to the device only when there are
 * changes.
 */
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Implementations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AoComponents.Helpers;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public class SipController : BaseViewController<ISipView>, ISipController, IConfiguracionPage, IHaveDisplayName, IChangesAware, IErrorsAware
    {
        public event EventHandler DisplayNameChanged;
        public event EventHandler HasChangesChanged;
        public event EventHandler HasErrorsChanged;

        private bool _hasErrors;
        public bool HasErrors
        {
            get { return _hasErrors; }
            set
            {
                if (_hasErrors == value)
                    return;

                _hasErrors = value;
                HasErrorsChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// True while CargarDatosEnVista fills the view, so RefrescarCambios returns early instead
        /// of judging a half-loaded form.
        /// </summary>
        private bool _cargandoEnVista = false;
        private IGenericPlayerConfigurator _configurator;
        public IConfigurator Configurator
        {
            get
            {
                return _configurator;
            }
            set
            {
                // The cast throws for a configurator that is not a generic player.
                // EsAplicableADispositivo admits only Player devices.
                _configurator = (IGenericPlayerConfigurator)value;
                OnConfiguratorChanged();
            }
        }
        public string DisplayName
        {
            get { return "SIP"; }
        }
        private bool _hasChanges;
        public bool HasChanges
        {
            get
            {
                return _hasChanges;
            }
            private set
            {
                if (_hasChanges == value)
                    return;

                _hasChanges = value;
                HasChangesChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        private ISipParameters _original;
        public CambioConfiguracionResult AplicarCambios()
        {
            // Without changes, nothing is sent to the device.
            if (!HasChanges)
                return CambioConfiguracionResult.SinCambios;

            _configurator.SetPlayerSipParameters(ConfiguracionDesdeVista());

            return CambioConfiguracionResult.Aplicados;
        }
        public bool EsAplicableADispositivo(IConfigurator configurator)
        {
            // The version must be strictly above 2.30; for example, 2.30 is rejected and 2.31 is
            // accepted.
            return configurator.Device.Type == DeviceType.Player && configurator.Device.Version > new Version(2, 30);
        }
        public void RefrescarCambios()
        {
            if (_cargandoEnVista)
                return;

            var actual = ConfiguracionDesdeVista();
            var errors = GetErrorsFromData(actual);
            View.Errors = errors;

            // True when Enabled differs or when CompareTo on the parameters reports any
            // difference.
            HasChanges = (actual.Enabled != _original.Enabled) || _original.CompareTo(actual) != 0;
            HasErrors = HasAnyError(errors);
        }
        private static bool HasAnyError(IDictionary<string, string[]> fieldsWithErrors)
        {
            // A field counts only if its array is non-empty. When SIP is enabled, the dictionary
            // has a key for every field even if its array is empty.
            return fieldsWithErrors.Values.Any((errors) => errors.Any());
        }
        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            CargarDatosEnVista();
        }

        private void CargarDatosEnVista()
        {
            // Called from both OnViewChanged and OnConfiguratorChanged, so loading happens once
            // both the view and the original parameters exist.
            if (View == null || _original == null)
                return;

            _cargandoEnVista = true;

            View.EstadoConexion = _original.State;
            View.EstaActivado = _original.Enabled;
            View.IP = _original.IP;
            // Convert.ToUInt16 throws OverflowException for a value outside 0 to 65535.
            View.Puerto = Convert.ToUInt16(_original.ServerPort);
            View.Usuario = _original.User;
            View.Password = _original.Password;
            // The audio port fields are filled crosswise, and ConfiguracionDesdeVista reverses the
            // same mapping, so untouched values round-trip unchanged.
            View.PuertoAudioInicio = Convert.ToUInt16(_original.LastAudioPortInRange);
            View.PuertoAudioFin = Convert.ToUInt16(_original.FirstAudioPortInRange);
            View.Volumen = _original.Volume;
            View.Reles = GetAvaibleRelesForSip(_original).ToArray();

            // The flag is cleared first so the refresh below sets View.Errors, HasChanges and
            // HasErrors for the freshly loaded data.
            _cargandoEnVista = false;
            RefrescarCambios();
        }
        private IEnumerable<Model.RelayActivation> GetAvaibleRelesForSip(ISipParameters original)
        {
            // A configurator without relays yields no relay rows.
            var relaysConfigurator = Configurator as IHasRelays;
            if (relaysConfigurator != null)
            {
                var relays = new[] { _original.Relay1, _original.Relay2, _original.Relay3, _original.Relay4 };
                // Relays are sorted by name and matched by position to the SIP flags. With
                // RelayCount 2, only Relay1 and Relay2 are shown, named after the first two sorted
                // relays.
                var actualRelays = relaysConfigurator.Relays.OrderBy(r => r.Name).ToArray();
                var index = 0;
                foreach (var relay in relays.Take(relaysConfigurator.RelayCount))
                {
                    yield return new Model.RelayActivation() { Active = relay, Index = index, Name = actualRelays[index].Name };
                    index++;
                }
            }
        }
        private SipParameters ConfiguracionDesdeVista()
        {
            // State cannot be edited here and is copied from _original.
            return new SipParameters()
            {
                State = _original.State,
                Enabled = View.EstaActivado,
                IP = View.IP,
                ServerPort = View.Puerto,
                User = View.Usuario,
                Password = View.Password,
                LastAudioPortInRange = View.PuertoAudioInicio,
                FirstAudioPortInRange = View.PuertoAudioFin,
                Volume = View.Volumen,
                Relay1 = GetUseRelayOrFalse(View.Reles, 0),
                Relay2 = GetUseRelayOrFalse(View.Reles, 1),
                Relay3 = GetUseRelayOrFalse(View.Reles, 2),
                Relay4 = GetUseRelayOrFalse(View.Reles, 3)
            };
        }
        private static bool GetUseRelayOrFalse(Model.RelayActivation[] reles, int index)
        {
            // Relays the view lacks read as false, so a two-relay player always sends Relay3 and
            // Relay4 as false.
            if (index >= reles.Length)
                return false;

            return reles[index].Active;
        }
        private IEnumerable<string> GetErrorsForIp(string ipString)
        {
            IPAddress ip;
            // A failed parse leaves ip null, so each address produces at most one error: either
            // unparsable or parsed but not IsUsable.
            if (!IPAddress.TryParse(ipString, out ip))
                yield return ResourceManager.GetString("common.invalid_ip");

            if (ip != null && !ip.IsUsable())
                yield return ResourceManager.GetString("common.invalid_ip");
        }
        private IEnumerable<string> GetErrorsForPort(int port)
        {
            // Accepts 1 to 65535; 0 and negatives are rejected.
            if (port <= 0 || port > UInt16.MaxValue)
                yield return ResourceManager.GetString("common.invalid_port");
        }
        private IEnumerable<string> GetErrorsForUser(string user)
        {
            if (String.IsNullOrWhiteSpace(user))
                yield return ResourceManager.GetString("common.nombre_usuario_invalido");
        }
        private IEnumerable<string> GetErrorsForPassword(string password)
        {
            if (String.IsNullOrWhiteSpace(password))
                yield return ResourceManager.GetString("common.password_invalido");
        }
        private Dictionary<string, string[]> GetErrorsFromData(SipParameters actual)
        {
            // With SIP disabled, no field is validated, so switching it off clears every error
            // shown.
            if (!View.EstaActivado)
                return new Dictionary<string, string[]>();

            return new Dictionary<string, string[]>()
            {
                {"IP", GetErrorsForIp(actual.IP).ToArray()},
                {"Puerto", GetErrorsForPort(actual.ServerPort).ToArray()},
                {"PuertoAudioInicio", GetErrorsForPort(actual.FirstAudioPortInRange).ToArray()},
                {"PuertoAudioFin", GetErrorsForPort(actual.LastAudioPortInRange).ToArray()},
                {"Usuario", GetErrorsForUser(View.Usuario).ToArray()},
                {"Password", GetErrorsForPassword(View.Password).ToArray()},
            };
        }
        private void OnConfiguratorChanged()
        {
            // The configurator's current parameters become the baseline for change detection until
            // Configurator is set again.
            _original = _configurator.SipParameters;
            CargarDatosEnVista();
            // Reset after loading so a newly assigned configurator starts with no pending changes.
            HasChanges = false;
        }
    }
}
