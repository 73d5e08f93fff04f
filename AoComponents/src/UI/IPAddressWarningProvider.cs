using System;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Helpers;

namespace AoComponents.UI
{
    /// <summary>
    /// IP Address Validation user control
    /// </summary>
    public partial class IPAddressWarningProvider : TelveRel.Winforms.UserControlBase
    {
		/// <summary>
        /// Get all local networks
        /// </summary>
        private Lazy<IPv4Network[]> _ipv4LocalNetworks = new Lazy<IPv4Network[]>(() => IPv4Network.GetAllLocalNetworks().ToArray());
        /// <summary>
        /// The name passed to the warning texts. Changing it reloads the texts but does not
        /// recompute visibility.
        /// </summary>
        private string _name;
        private IPv4Network _network;
        private bool _checkSubnet;
        private bool _checkPrivateRange;

        /// <summary>
        /// Ctor.
        /// </summary>
        public IPAddressWarningProvider()
        {
            InitializeComponent();

            // Each icon's Visible follows its label, so the calculation only has to set the label.
            _imgPrivateRange.DataBindings.Add("Visible", _lbPrivateRangeWarning, nameof(_lbPrivateRangeWarning.Visible));
            _imgSubnet.DataBindings.Add("Visible", _lbSubnetWarning, nameof(_lbSubnetWarning.Visible));

            // The first calculation runs on Load, because properties set before that may already
            // have set the labels, and it covers a control whose properties stay at their
            // defaults.
            Load += (s, e) => CalculateWarnings();
        }

        /// <summary>
        /// Name of the IP Address to validate
        /// </summary>
        public string AddressName
        {
            get => _name;
            set
            {
                if (_name == value)
                    return;
                _name = value;
                LoadTextWarnings();
            }
        }

        /// <summary>
        /// IP Address to validate
        /// </summary>
        public IPv4Network Network
        {
            get => _network;
            set
            {
                // An equal value skips the recalculation. What counts as equal depends on how
                // IPv4Network defines ==.
                if (_network == value)
                    return;
                _network = value;
                CalculateWarnings();
            }
        }

        /// <summary>
        /// Indicates that the IP Address is valid only in the same subnet than one local.
        /// </summary>
        public bool CheckSubnet
        {
            get => _checkSubnet;
            set
            {
                if (_checkSubnet == value)
                    return;
                _checkSubnet = value;
                CalculateWarnings();
            }
        }

        /// <summary>
        /// Indicates that the IP Address is valid only in the private range
        /// </summary>
        public bool CheckPrivateRange
        {
            get => _checkPrivateRange;
            set
            {
                if (_checkPrivateRange == value)
                    return;
                _checkPrivateRange = value;
                CalculateWarnings();
            }
        }

        private void CalculateWarnings()
        {
            CalculateSubnetWarning();
            CalculatePrivateRangeWarning();
        }

        /// <summary>
        /// Calculate the warling for the subnet
        /// </summary>
        private void CalculateSubnetWarning()
        {
            // The warning shows only when no local network shares a subnet with Network. The local
            // networks are read once, on first use, and kept for the control's lifetime, so
            // adapter changes made later are not seen.
            _lbSubnetWarning.Visible = CheckSubnet && Network != null && !_ipv4LocalNetworks.Value.Any(net => Network.SameSubnet(net));
        }

        /// <summary>
        /// Calculates the warning for in or out of private range
        /// </summary>
        private void CalculatePrivateRangeWarning()
        {
            // A null Network never shows a warning, even when the check is on.
            _lbPrivateRangeWarning.Visible = CheckPrivateRange && Network != null && !Network.IPAddress.IsWithinPrivateRange();
        }

        /// <summary>
        /// Loads localized resources
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            LoadTextWarnings();
        }

        /// <summary>
        /// Loads warning texts
        /// </summary>
        private void LoadTextWarnings()
        {
            // The resource keys are built from the lower-cased class name, so renaming the class
            // changes the keys it looks up.
            _lbPrivateRangeWarning.Text = ResourceManager.GetString($"{nameof(IPAddressWarningProvider).ToLower()}.notinprivaterange_x", AddressName);
            _lbSubnetWarning.Text = ResourceManager.GetString($"{nameof(IPAddressWarningProvider).ToLower()}.notinpcsubnet_x", AddressName);
        }
    }
}
