/*
 * Assembles a DeviceWithActions for one MAC and name from a dictionary of actions keyed by action
 * name, covering the audio output and relay sensor names. Relay methods either add an action or
 * overwrite its Selected flag, while WithRelayCount only adds names not yet present. Index-based
 * relays are named through SensorNameBuilder from the device MAC and the digital/output class.
 * Create applies the optional alias provider to every action and returns them ordered by name;
 * IsOnline is left at its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static ZenteTo.ZenteToSet;
using Evbeto.AIP;
using Evbeto.AIP.IO;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Model.Devices {

    public class DeviceWithActionsBuilder {
        /// <summary>
        /// Keyed by action name, so repeated names collapse into one entry whose flags follow the
        /// last call.
        /// </summary>
        Dictionary<string, DeviceAction> _actions = new Dictionary<string, DeviceAction>();
        Func<string, string> _aliasProvider;

        readonly string _mac;
        readonly string _name;

        DeviceWithActionsBuilder(string mac, string name) {
            _mac = mac;
            _name = name;
        }

        public static DeviceWithActionsBuilder ForDevice(IDevice device) {
            return new DeviceWithActionsBuilder(device.MAC, device.Name);
        }

        public static DeviceWithActionsBuilder ForDevice(String mac, String name) {
            return new DeviceWithActionsBuilder(mac, name);
        }

        public static DeviceWithActionsBuilder FromPrototype(DeviceWithActions prototype) {
            var builder = new DeviceWithActionsBuilder(prototype.MAC, prototype.Name);
            foreach (var action in prototype.Actions) {
                // Dictionary.Add throws if the prototype holds two actions with the same Name.
                builder._actions.Add(action.Name, Helpers.Mapper.Clone(action));
            }
            return builder;
        }

        /// <summary>
        /// An existing entry only gets its Selected flag replaced and keeps its Alias; a new entry
        /// starts with an empty alias.
        /// </summary>
        void AddOrReplaceAction(string name, bool selected = false) {
            if (_actions.ContainsKey(name)) {
                _actions[name].Selected = selected;
                return;
            }

            _actions[name] = new DeviceAction() {
                Name = name,
                Selected = selected,
                Alias = ""
            };
        }

        /// <summary>
        /// An existing entry is left untouched, so WithRelayCount after WithRelay(1, true) keeps
        /// relay 1 selected.
        /// </summary>
        void AddActionIfNotExists(string name, bool selected = false) {
            if (!_actions.ContainsKey(name)) {
                _actions[name] = new DeviceAction() {
                    Name = name,
                    Selected = selected,
                    Alias = ""
                };
            }
        }

        public DeviceWithActionsBuilder UseAudio(bool selected = false) {
            AddOrReplaceAction("audio/output/0", selected);
            return this;
        }

        public DeviceWithActionsBuilder WithRelays(IEnumerable<IRelay> relays, bool selected) {
            foreach (var target in relays.Select(r => r.Name)) {
                AddOrReplaceAction(target, selected);
            }
            return this;
        }

        public DeviceWithActionsBuilder WithRelays(IEnumerable<string> relayNames, bool selected) {
            foreach (var target in relayNames) {
                WithRelay(target, selected);
            }
            return this;
        }

        public DeviceWithActionsBuilder WithRelays(IEnumerable<int> relays, bool selected) {
            foreach (var target in relays) {
                WithRelay(target, selected);
            }
            return this;
        }

        /// <summary>
        /// Aliases are applied at creation time, so a provider set after the relays were added
        /// still takes effect. Without a provider every alias is left as it is.
        /// </summary>
        public DeviceWithActions Create() {

            ApplyAliasProvider();

            return new DeviceWithActions() {
                Name = _name,
                MAC = _mac,
                Actions = _actions.Values.OrderBy(a => a.Name).ToList()
            };
        }

        void ApplyAliasProvider() {
            if (_aliasProvider == null)
                return;
            foreach (var action in _actions.Values) {
                // The provider's answer replaces every alias, including aliases carried over from
                // a prototype, even when it returns null.
                action.Alias = QueryAliasOrDefault(action.Name);
            }
        }

        string QueryAliasOrDefault(string relayName) {
            if (_aliasProvider == null)
                return null;
            return _aliasProvider(relayName);
        }

        public DeviceWithActionsBuilder WithRelay(IRelay relay, bool selected) {
            return WithRelay(relay.Name, selected);
        }

        public DeviceWithActionsBuilder WithRelay(string relayName, bool selected) {
            AddOrReplaceAction(relayName, selected);
            return this;
        }

        public DeviceWithActionsBuilder WithRelay(int relayIndex, bool selected) {
            return WithRelay(RelayNameByIndex(relayIndex), selected);
        }

        string RelayNameByIndex(int relayIndex) {
            // Combines this builder's MAC, the digital/output class and the index, so relay names
            // are tied to this device.
            return SensorNameBuilder.CreateName(_mac, "digital/output", relayIndex);
        }

        public DeviceWithActionsBuilder WithRelayCount(int relayCount) {
            // Indices run from 0 to relayCount minus 1: a count of 3 adds indices 0, 1 and 2
            // unselected, zero adds nothing, and a negative count makes Enumerable.Range throw.
            var actions = Enumerable.Range(0, relayCount).Select(RelayNameByIndex);
            foreach (var action in actions) {
                AddActionIfNotExists(action);
            }
            return this;
        }

        public DeviceWithActionsBuilder UsingAliasProvider(Func<string, string> aliasProvider) {
            // Null is rejected here; when no provider is ever set, Create leaves all aliases as
            // they are.
            if (aliasProvider == null) {
                throw new NullReferenceException("Alias provider must not be null");
            }

            _aliasProvider = aliasProvider;
            return this;
        }
    }
}
