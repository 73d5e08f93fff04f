using System.Drawing;
using System.Windows.Forms;
using AoComponents.Controllers;

namespace AoComponents.Views
{
    /// <summary>
    /// The button editor of an AIP-1020: one tab per button module, each showing the module's
    /// panel of keys.
    /// </summary>
    public class EditorAip1020Dialog : DialogBase, IEditorAip1020View
    {
        private readonly TabControl _tabModulos = new TabControl { Dock = DockStyle.Fill };
        private readonly Button _btCerrar = new Button { AutoSize = true };

        public EditorAip1020Dialog()
        {
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            botones.Controls.Add(_btCerrar);
            Controls.Add(_tabModulos);
            Controls.Add(botones);
            Padding = new Padding(8);
            ClientSize = new Size(820, 600);
            ShowIcon = false;
            ShowInTaskbar = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = _btCerrar;
            // Mono gives the cancel button a Cancel result, which closes the dialog (and lets the
            // controller go) before this handler runs.
            _btCerrar.Click += (s, e) => Controller?.Cerrar();
        }

        public IEditorAip1020Controller Controller => InnerController as IEditorAip1020Controller;

        protected override void OnInnerControllerChanged()
        {
            base.OnInnerControllerChanged();
            _tabModulos.TabPages.Clear();
            if (Controller == null)
                return;

            for (var i = 0; i < Controller.Modulos.Count; i++)
            {
                var pagina = new TabPage(GetString("editoraip1020dialog.modulo_x", i + 1));
                pagina.Controls.Add(new TelveRel.Winforms.Panel { Dock = DockStyle.Fill, Controller = Controller.Modulos[i] });
                _tabModulos.TabPages.Add(pagina);
            }
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            Text = GetString("editoraip1020dialog.text");
            _btCerrar.Text = GetString("common.cerrar");
        }
    }
}
