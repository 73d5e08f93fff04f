/*
 * Edits the general settings of a Sonora speaker and tells the SonoraGeneralController to refresh
 * its change state after each edit. The controller writes values through the ISonoraGeneralView
 * properties and reads them back. The three check boxes store their own flags, while the power
 * source lives in _alimentacion because the combo is bound only in LoadCultureResources. That
 * field lets the selection be set before binding and reapplied after every rebind.
 */
using System;
using System.Windows.Forms;
using AoComponents.Controllers.ConfiguracionDispositivo;
using Evbeto.AIP;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The general page of the Sonora speakers: power source, passive speaker, power LED and
    /// last channel restored at start. Every edit asks the controller to refresh its changes.
    /// </summary>
    public class SonoraGeneralPage : UserControlBase, ISonoraGeneralView
    {
        private readonly Label _lbAlimentacion = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly ComboBox _cboxAlimentacion = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
        private readonly CheckBox _chkAltavozPasivo = new CheckBox { AutoSize = true };
        private readonly CheckBox _chkIndicadorLed = new CheckBox { AutoSize = true };
        private readonly CheckBox _chkRecuperarUltimoCanal = new CheckBox { AutoSize = true };
        private SonoraGeneralController _controller;
        /// <summary>
        /// Source of truth for the power source; it stays Unknown until the controller or the user
        /// sets it.
        /// </summary>
        private PowerSourceKind _alimentacion = PowerSourceKind.Unknown;

        public SonoraGeneralPage()
        {
            var tabla = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            tabla.Controls.Add(_lbAlimentacion, 0, 0);
            tabla.Controls.Add(_cboxAlimentacion, 1, 0);
            tabla.Controls.Add(_chkAltavozPasivo, 0, 1);
            tabla.Controls.Add(_chkIndicadorLed, 0, 2);
            tabla.Controls.Add(_chkRecuperarUltimoCanal, 0, 3);
            foreach (var check in new[] { _chkAltavozPasivo, _chkIndicadorLed, _chkRecuperarUltimoCanal })
            {
                tabla.SetColumnSpan(check, 2);
                // CheckedChanged also fires on a programmatic change, so setting these flags to a
                // new value calls RefrescarCambios as well.
                check.CheckedChanged += Control_AlgoCambio;
            }
            _cboxAlimentacion.SelectionChangeCommitted += (s, e) =>
            {
                // SelectionChangeCommitted fires only on a user choice, so the field is updated
                // and the controller notified only then.
                _alimentacion = (PowerSourceKind)_cboxAlimentacion.SelectedValue;
                _controller?.RefrescarCambios();
            };
            Controls.Add(tabla);
            Size = new System.Drawing.Size(420, 300);
        }

        public PowerSourceKind AlimentacionSeleccionada
        {
            get { return _alimentacion; }
            set
            {
                _alimentacion = value;
                // Before the combo is bound there is nothing to select, so only the field is kept;
                // LoadCultureResources applies it after binding.
                if (_cboxAlimentacion.DataSource != null)
                    _cboxAlimentacion.SelectedValue = value;
            }
        }

        public bool AltavozPasivoActivado
        {
            get { return _chkAltavozPasivo.Checked; }
            set { _chkAltavozPasivo.Checked = value; }
        }

        public bool IndicadorLedActivo
        {
            get { return _chkIndicadorLed.Checked; }
            set { _chkIndicadorLed.Checked = value; }
        }

        public bool RecuperacionUltimoCanal
        {
            get { return _chkRecuperarUltimoCanal.Checked; }
            set { _chkRecuperarUltimoCanal.Checked = value; }
        }

        public bool TieneAlimentacionPoe
        {
            // Disables the combo rather than hiding it, whereas TieneAltavozPasivo below hides its
            // check box.
            set { _cboxAlimentacion.Enabled = value; }
        }

        public bool TieneAltavozPasivo
        {
            set { _chkAltavozPasivo.Visible = value; }
        }

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            // The cast throws InvalidCastException for any other type; null clears the controller.
            _controller = (SonoraGeneralController)controller;
        }

        private void Control_AlgoCambio(object sender, EventArgs e)
        {
            _controller?.RefrescarCambios();
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _cboxAlimentacion.DisplayMember = "Text";
            _cboxAlimentacion.ValueMember = "Value";
            // Rebinding resets the selection, so the stored value is reapplied right after.
            _cboxAlimentacion.DataSource = GetBindableFromEnum<PowerSourceKind>().Get();
            _cboxAlimentacion.SelectedValue = _alimentacion;
            _lbAlimentacion.Text = GetString("sonorageneralpage.alimentacion.text");
            _chkAltavozPasivo.Text = GetString("sonorageneralpage.altavozpasivo.text");
            _chkIndicadorLed.Text = GetString("sonorageneralpage.indicadorled.text");
            _chkRecuperarUltimoCanal.Text = GetString("configuraciondispositivofrm._chkrecuperarultimocanal.text");
        }
    }
}
