/*
 * Maps a three-way ControlVisibility onto a control's Visible and Enabled flags, with conditional
 * helpers that pick a state or a fallback.
 */
using System.Windows.Forms;

namespace AoComponents.Views.ListaDispositivos.Extensions
{
    public static class ControlExtensions
    {
        public static void SetVisibility(this Control button, ControlVisibility visiblity)
        {
            switch (visiblity)
            {
                case ControlVisibility.Visible:
                case ControlVisibility.Disabled:
                default:
                    // Visible, Disabled and any unknown value keep the control shown; only
                    // Disabled turns it off.
                    button.Enabled = visiblity != ControlVisibility.Disabled;
                    button.Visible = true;
                    break;
                case ControlVisibility.Hidden:
                    // Hidden controls are left enabled.
                    button.Enabled = true;
                    button.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// When value is false the fallback applies: SetHiddenIf(b, false, Disabled) leaves b shown
        /// but disabled.
        /// </summary>
        public static void SetHiddenIf(this Control button, bool value, ControlVisibility fallback)
            => SetVisibility(button, value ? ControlVisibility.Hidden : fallback);

        public static void SetDisabledIf(this Control button, bool value, ControlVisibility fallback)
            => SetVisibility(button, value ? ControlVisibility.Disabled : fallback);

        public static void SetVisibleIf(this Control button, bool value, ControlVisibility fallback)
            => SetVisibility(button, value ? ControlVisibility.Visible : fallback);
    }
}
