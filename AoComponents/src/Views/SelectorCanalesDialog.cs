using System;
using System.Windows.Forms;
using AoComponents.Services;
using AoComponents.Model;

namespace AoComponents.Views
{
    using Properties;

    /// <summary>
    /// Cuadro de diálogo que permite seleccionar un canal de la lista de canales.
    /// </summary>
    public partial class SelectorCanalesDialog : DialogBase, ISelectorCanalesView
    {
        IRepositorioCanales _repositorioCanales;
        Guid _uidSeleccionada;
        bool _mostrarSoloPermanentes;
        Predicate<Canal> _filtroCanales;

        /// <summary>
        /// Constructor que inicializa el diálogo a partir del repositorio de canales.
        /// </summary>
        /// <param name="repositorioCanales"></param>
        public SelectorCanalesDialog(IRepositorioCanales repositorioCanales)
        {
            InitializeComponent();
            _repositorioCanales = repositorioCanales;

            // Inicializamos el control de la lista de canales.
            _listaCanales.ValueMember = nameof(Canal.Id);
            // Because ValueMember is Canal.Id, SelectedValue is a channel Guid.
            _listaCanales.DisplayMember = nameof(Canal.Nombre);

            _mostrarSoloPermanentes = false;

            // The list is filled when the dialog is shown, so a filter or selection set before
            // ShowDialog is already in effect.
            Shown += (s, e) => RefrescarLista();

            // Deshabilitamos el botón de aceptar inicialmente, a la espera de seleccionar un canal.
            _btAceptar.Enabled = false;
        }

        /// <summary>
        /// Obtiene el valor que indica si sólo se mostrarán canales permanentes.
        /// </summary>
        public bool MostrarSoloPermanentes
        {
            get { return _mostrarSoloPermanentes; }
            // Changing this option refills the list at once.
            set { this.SetProperty(ref _mostrarSoloPermanentes, value, RefrescarLista); }
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            this.Text = GetString("selectorcanalesdialog.text");
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
        }

        void RefrescarLista()
        {
            // BeginUpdate and EndUpdate stop the list from repainting for every item added.
            _listaCanales.BeginUpdate();

            _listaCanales.Items.Clear();
            foreach (var canal in _repositorioCanales.Canales)
            {
                if (FiltroCanales(canal))
                    _listaCanales.Items.Add(canal);
            }

            _listaCanales.EndUpdate();

            // This restores the remembered id after each refill, because clearing the items drops
            // the selection.
            foreach (Canal canal in _listaCanales.Items)
            {
                if (canal.Id == _uidSeleccionada)
                    _listaCanales.SelectedItem = canal;
            }
        }

        bool FiltroPorDefecto(Canal canal)
        {
            // By default every channel is shown unless only permanent ones are requested.
            if (!MostrarSoloPermanentes)
                return true;

            return canal.EsPermanente;
        }

        void _btAceptar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        void _btCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Obtiene el canal seleccionado.
        /// </summary>
        /// <remarks>
        /// El valor será null si no hay ningún canal seleccionado.
        /// </remarks>
        public Canal Seleccionado
        {
            get { return _listaCanales.SelectedItem as Canal; }
            set
            {
                // The id is kept so each later refill can reselect the same channel.
                _uidSeleccionada = value.Id;
                foreach (Canal canal in _listaCanales.Items)
                {
                    if (canal.Id == _uidSeleccionada)
                        _listaCanales.SelectedItem = canal;
                }
            }
        }

        public Predicate<Canal> FiltroCanales
        {
            // A null filter falls back to FiltroPorDefecto, so the getter never returns null.
            get { return _filtroCanales ?? FiltroPorDefecto; }
            set { this.SetProperty(ref _filtroCanales, value, RefrescarLista); }
        }

        void _listaCanales_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with nothing selected leaves the dialog open.
            if (Seleccionado != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        void _listaCanales_SelectedValueChanged(object sender, EventArgs e)
        {
            // Accept is enabled only while a channel is selected.
            _btAceptar.Enabled = Seleccionado != null;
        }

        DialogResult ISelectorCanalesView.ShowDialog()
        {
            return base.ShowDialog();
        }
    }
}
