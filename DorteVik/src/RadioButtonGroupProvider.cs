using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Makes radio buttons that sit in different containers act as one group: checking one
    /// unchecks the others given the same group name.
    /// </summary>
    public class RadioButtonGroupProvider : Component
    {
        private readonly Dictionary<RadioButton, string> _grupos = new Dictionary<RadioButton, string>();

        public void SetOptionGroupName(RadioButton radio, string grupo)
        {
            if (!_grupos.ContainsKey(radio))
                radio.CheckedChanged += Radio_CheckedChanged;
            _grupos[radio] = grupo;
        }

        private void Radio_CheckedChanged(object sender, EventArgs e)
        {
            var radio = (RadioButton)sender;
            if (!radio.Checked)
                return;

            foreach (var otro in _grupos.Where(g => g.Key != radio && g.Value == _grupos[radio]).Select(g => g.Key).ToList())
                otro.Checked = false;
        }
    }
}
