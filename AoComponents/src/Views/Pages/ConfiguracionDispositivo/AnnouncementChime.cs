using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public partial class AnnouncementChime : UserControl
    {
        private string _text;

        /// <summary>
        /// Hides Control.TextChanged; the Text setter raises only this event, so handlers attached
        /// through a Control-typed reference never hear it.
        /// </summary>
        public new event EventHandler TextChanged;

        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => _text;
            set
            {
                // Skips the caption update and event when the value is unchanged.
                if(_text == value) return;

                _text = value;

                // The group box caption always mirrors Text.
                _gbox.Text = value;

                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the audio fragment associated to the prev interval is enabled.
        /// </summary>
        public bool PrevEnabled
        {
            get => _chkPrevio.Checked;
            // Setting a different value also raises PrevEnabledChanged through the check box.
            set => _chkPrevio.Checked = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the audio fragment associated to the post interval is enabled.
        /// </summary>
        public bool PostEnabled
        {
            get => _chkPost.Checked;
            set => _chkPost.Checked = value;
        }

        /// <summary>
        /// Gets or sets the text to show telling which audio is associated to the prev interval.
        /// </summary>
        public string PrevName
        {
            get => _lbPrevName.Text;
            set => _lbPrevName.Text = value;
        }

        /// <summary>
        /// Gets or sets the text to show telling which audio is associated to the post interval.
        /// </summary>
        public string PostName
        {
            get => _lbPostName.Text;
            set => _lbPostName.Text = value;
        }

        public event EventHandler PrevAudioClicked;
        public event EventHandler PostAudioClicked;
        public event EventHandler PrevEnabledChanged;
        public event EventHandler PostEnabledChanged;

        public AnnouncementChime()
        {
            InitializeComponent();

            // Each name label and browse button stays enabled only while its check box is checked.
            _lbPrevName.DataBindings.Add("Enabled", _chkPrevio, "Checked");
            _lbPostName.DataBindings.Add("Enabled", _chkPost, "Checked");
            _btPrev.DataBindings.Add("Enabled", _chkPrevio, "Checked");
            _btPost.DataBindings.Add("Enabled", _chkPost, "Checked");

            _btPrev.Click += _btPrev_Click;
            _btPost.Click += _btPost_Click;

            _chkPrevio.CheckedChanged += _chkPrevio_CheckedChanged;
            _chkPost.CheckedChanged += _chkPost_CheckedChanged;

            Load += AnnouncementChime_Load;
        }

        private void AnnouncementChime_Load(object sender, EventArgs e)
        {
            // In the designer the placeholder captions stay and the container is never resolved.
            if(DesignMode) return;

            IStringResources stringResources = IocContainer.Current.Resolve<IStringResources>("");

            // Runs on Load, so captions set on these controls earlier are replaced.
            _chkPost.Text = stringResources.GetString("edicionmensajedlg._chkAudioCierre.text");
            _chkPrevio.Text = stringResources.GetString("edicionmensajedlg._chkAudioPrevio.text");
            _btPost.Text = stringResources.GetString("common.examinar");
            _btPrev.Text = stringResources.GetString("common.examinar");
        }

        private void _chkPost_CheckedChanged(object sender, EventArgs e)
        {
            PostEnabledChanged?.Invoke(this, e);
        }

        private void _chkPrevio_CheckedChanged(object sender, EventArgs e)
        {
            // Re-raised with this control as sender, whether the user or code changed the check
            // box.
            PrevEnabledChanged?.Invoke(this, e);
        }

        private void _btPost_Click(object sender, EventArgs e)
        {
            PostAudioClicked?.Invoke(this, e);
        }

        private void _btPrev_Click(object sender, EventArgs e)
        {
            PrevAudioClicked?.Invoke(this, e);
        }
    }
}
