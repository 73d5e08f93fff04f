/*
 * Shows, for up to four I/O boards, which relay outputs are active and why. Digital-output change
 * events store a reason per sensor name through AddOrReplaceRelayReason, and every change rebuilds
 * all module views from that dictionary, grouped by board index. Service subscriptions end when
 * the device disconnects or the control is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AoComponents.UI;
using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Views.ListaDispositivos.Details
{
    public partial class InputOutputDetailsView : UserControlBase
    {
        /// <summary>
        /// Position i shows the relays whose board index is i.
        /// </summary>
        private InputOutputModuloView[] _moduloViews;
        public InputOutputDetailsView(ISensorService sensorService)
        {
            InitializeComponent();
            _moduloViews = new[] {_ioModule0, _ioModule1, _ioModule2, _ioModule3};
            SensorService = sensorService;
            SensorService.DeviceDisconnected += SensorService_DeviceDisconnected;
            sensorService.SensorChanged += SensorService_SensorChanged;
            // Dropping the handlers on dispose stops the service from calling into a disposed
            // control.
            Disposed += (_, __) => DeattachEvents();
        }

        private readonly Dictionary<string, string> _reasons 
            = new Dictionary<string, string>();

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _lbNoRelaysActivated.Text = GetString("inputoutputdetailsview.norelaysactivated.text");
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Initial rebuild so module visibility and the empty label match the stored reasons.
            OnRelayResonsChanged();
        }

        private void DeattachEvents()
        {
            SensorService.DeviceDisconnected -= SensorService_DeviceDisconnected;
            SensorService.SensorChanged -= SensorService_SensorChanged;
        }

        private void SensorService_SensorChanged(object sender, SensorChangedEventArgs e)
        {
            // Only digital outputs are tracked; the sensor's value description becomes the reason.
            if (SensorNameFieldsExtractor.GetClassName(e.SensorName) != "digital/output")
                return;
            var sensor = SensorService.SensorByName(e.SensorName);
            AddOrReplaceRelayReason(e.SensorName, sensor.ValueDescription);
        }

        private void SensorService_DeviceDisconnected(object sender, System.EventArgs e) 
            => DeattachEvents();

        public ISensorService SensorService { get; }

        public void AddOrReplaceRelayReason(string sensorName, string reason)
        {
            // A null or empty reason removes the entry, rebuilding only if one existed.
            if (string.IsNullOrEmpty(reason))
            {
                if (_reasons.Remove(sensorName))
                    OnRelayResonsChanged();
            }
            else
            {
                _reasons[sensorName] = reason;
                OnRelayResonsChanged();
            }
        }

        public void ClearRelayReasons()
        {
            _reasons.Clear();
            OnRelayResonsChanged();
        }

        private void OnRelayResonsChanged()
        {
            // Unparseable names are skipped.
            var reasonsGroups = _reasons.Keys.Select(name => new SensorNameFields(name))
                .Where(fields => fields.IsValid)
                .OrderBy(fields => fields.BoardIndex)
                .ToLookup(fields => fields.BoardIndex, fields => fields);

            int selected = 0;

            for (int i = 0; i < _moduloViews.Length; i++)
            {
                var moduleView = _moduloViews[i];
                moduleView.SuspendLayout();

                // Visible only when its board has a reason; boards outside 0 to 3 match no view
                // and are never shown.
                moduleView.Visible = reasonsGroups.Contains(i);
                moduleView.ClearRelays();

                foreach (var fields in reasonsGroups[i])
                {
                    moduleView.AddOrReplaceRelay(fields.SensorIndex, _reasons[fields.Name]);
                    selected++;
                }

                moduleView.ResumeLayout();
            }

            // Shown when no relay landed in any module, including when all reasons sit on unshown
            // boards.
            _lbNoRelaysActivated.Visible = selected == 0;
        }
    }
}
