using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.Views
{
    /// <summary>
    /// Shows the program's name, version and copyright.
    /// </summary>
    public class AboutDialog : Form
    {
        /// <summary>
        /// The product label is bold, at 12 points, in the system default font family.
        /// </summary>
        private readonly Label _lbProducto = new Label { AutoSize = true, Font = new Font(SystemFonts.DefaultFont.FontFamily, 12f, FontStyle.Bold) };
        private readonly Label _lbVersion = new Label { AutoSize = true };
        private readonly Label _lbCopyright = new Label { AutoSize = true };
        private readonly Button _btCerrar = new Button { DialogResult = DialogResult.OK };

        public AboutDialog()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
            panel.Controls.AddRange(new Control[] { _lbProducto, _lbVersion, _lbCopyright });
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            botones.Controls.Add(_btCerrar);
            Controls.Add(panel);
            Controls.Add(botones);
            ClientSize = new Size(320, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Both keys press the one button, and its OK result closes the dialog.
            AcceptButton = CancelButton = _btCerrar;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var resources = IocContainer.Current.Resolve<IStringResources>();
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var producto = Branding.ApplicationName;
            // The product name fills the format argument of the title resource.
            Text = resources.GetString("aboutfrm.text", producto);
            _lbProducto.Text = producto;
            // The version label reuses another form's resource, formatted with the assembly's
            // version.
            _lbVersion.Text = resources.GetString("configuraciondispositivofrm._lbversion.text", assembly.GetName().Version);
            var copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            _lbCopyright.Text = copyright?.Copyright ?? "";
            _btCerrar.Text = resources.GetString("common.cerrar");
        }
    }
}
