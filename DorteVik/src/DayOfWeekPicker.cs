using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace DorteVik
{
    public partial class DayOfWeekPicker : UserControl
    {
        private readonly CheckBox[] _checks;

        #region Campos

        private CultureInfo _culturaActual;
        private List<Tuple<DayOfWeek, CheckBox>> _bidic;
        private bool _invalidarEventos;

        #endregion

        #region Constructor

        public DayOfWeekPicker()
        {
            InitializeComponent();
            // The array order is the display order, so index 0 is the first day of the culture's
            // week. It must follow InitializeComponent, because the boxes are null before that
            // call.
            _checks = new CheckBox[] { _chk1, _chk2, _chk3, _chk4, _chk5, _chk6, _chk7 };

            // Variables internas
            _bidic = new List<Tuple<DayOfWeek, CheckBox>>();
            _culturaActual = Application.CurrentCulture;
            _invalidarEventos = false;

            // Refrescar características dependientes de la cultura
            OnCulturaActualCambio();
        }

        #endregion

        /// <summary>
        /// Obtiene o establece la cultura sobre la que se muestra el control.
        /// </summary>
        public CultureInfo Cultura
        {
            get { return _culturaActual; }
            set
            {
                _culturaActual = value;
                OnCulturaActualCambio();
            }
        }

        private static readonly DayOfWeek[] TodosLosDiasSemana =
            new[]
            {
                DayOfWeek.Monday,
                DayOfWeek.Tuesday,
                DayOfWeek.Wednesday,
                DayOfWeek.Thursday,
                DayOfWeek.Friday,
                DayOfWeek.Saturday,
                DayOfWeek.Sunday
            };


        private DayOfWeek[] _diasBackend;

        /// <summary>
        /// Obtiene o establece la lista de dias activos 
        /// </summary>
        public DayOfWeek[] Dias
        {
            get { return _diasBackend; }
            set
            {
                // Si no cambia nada, mejor no hacer nada.
                if (_diasBackend.SequenceEqual(value)) return;

                // Actualizar
                _diasBackend = value;

                // Refrescar checkboxes
                RefrescarChecboxesDias();
            }
        }
        /// <summary>
        /// Refrescar la propiedad Dias en función de los checkboxes, sin disparar eventos
        /// </summary>
        private void RefrescarBackendDias()
        {
            // The result follows the box order, which depends on the culture and is not always
            // Monday first.
            DayOfWeek[] newDays = _checks
                .Cast<CheckBox>()
                .Where(chk => chk.Checked)
                .Select(chk => DiaFromCheckBox(chk))
                .ToArray();

            // Actualizar
            _diasBackend = newDays;
        }

        /// <summary>
        /// Refrescar los checkboxes en función de la propiedad Dias, sin disparar eventos
        /// </summary>
        private void RefrescarChecboxesDias()
        {
            // Legacy: de día a días
            if (_diasBackend == null)
            {
                // A null list is treated as no days, so after construction _diasBackend is never
                // null.
                _diasBackend = new DayOfWeek[0];
            }

            // Suppression keeps CheckedChanged from rebuilding _diasBackend in the middle of the
            // loop. Without it, days still to be read would be lost, and DiasChanged would fire.
            _invalidarEventos = true;
            foreach (DayOfWeek dia in TodosLosDiasSemana)
            {
                CheckBoxFromDia(dia).Checked = _diasBackend.Contains(dia);
            }
            _invalidarEventos = false;
        }

        /// <summary>
        /// Indica si están marcados únicamente los días laborables
        /// </summary>
        public bool EsLaborales
        {
            // This is true only when Monday to Friday are checked and both weekend days are clear.
            get { return GetDiasAbreviados() == "lmxjv"; }
        }

        /// <summary>
        /// Raised only for changes that are not suppressed, such as a user click.
        /// </summary>
        public event EventHandler DiasChanged;

        #region Eventos e implementaciones de eventos públicos

        /// <summary>
        /// Rebuilds _bidic, and every day lookup depends on it. The constructor calls this so that
        /// the lookups work from the start.
        /// </summary>
        private void OnCulturaActualCambio()
        {
            // Conseguir primer día de la semana 
            DayOfWeek firstDayOfWeek = _culturaActual.DateTimeFormat.FirstDayOfWeek;

            // Reasignar enumerables
            _bidic.Clear();

            // Maps each day to a box by its offset from the culture's first day. With Monday
            // first, Monday lands at 0 and Saturday at 5. Sunday gives -1 and lands at 6 - 0 = 6,
            // the last box.
            foreach (DayOfWeek wd in Enum.GetValues(typeof(DayOfWeek)))
            {
                // Desplazar día al principio del bucle
                int idxChk = wd - firstDayOfWeek;
                if (idxChk < 0)
                {
                    idxChk = ((int)DayOfWeek.Saturday) - (int)wd;
                }

                CheckBox chk = _checks[idxChk];

                // Calcular primera letra del día
                string texto = _culturaActual.DateTimeFormat.GetShortestDayName(wd);
                // Assumes the culture returns a non-empty name, because an empty one throws here.
                texto = char.ToUpper(texto[0]) + texto.Substring(1);

                // Cambiar texto
                chk.Text = texto;

                // Calcular día ToolTip
                string ttip = _culturaActual.DateTimeFormat.GetDayName(wd);
                ttip = char.ToUpper(ttip[0]) + ttip.Substring(1);

                // Establecer texto
                _ttip.SetToolTip(chk, ttip);

                // Cambiar color para domingos
                if (wd == DayOfWeek.Sunday)
                {
                    chk.ForeColor = DalvaRel.RojoClaro;
                }
                else
                {
                    // Uses the control's ForeColor at the time of the call, so a later colour
                    // change is not applied until the culture changes again.
                    chk.ForeColor = this.ForeColor;
                }

                // Añadir par a la lista y almacenar en el diccionario el par bidireccional día-checkbox asociado
                _bidic.Add(new Tuple<DayOfWeek, CheckBox>(wd, chk));
            }

            // Refrescar
            RefrescarChecboxesDias();
        }

        private bool IsChecked(DayOfWeek dia)
        {
            foreach (var tupla in _bidic)
            {
                if (tupla.Item1 == dia)
                {
                    return tupla.Item2.Checked;
                }
            }

            // Thrown when a day has no box mapped to it.
            throw new IndexOutOfRangeException();
        }

        private CheckBox CheckBoxFromDia(DayOfWeek dia)
        {
            foreach (var tupla in _bidic)
            {
                if (tupla.Item1 == dia)
                {
                    return tupla.Item2;
                }
            }

            throw new IndexOutOfRangeException();
        }
        private DayOfWeek DiaFromCheckBox(CheckBox chk)
        {
            foreach (var tupla in _bidic)
            {
                if (tupla.Item2 == chk)
                {
                    return tupla.Item1;
                }
            }

            throw new IndexOutOfRangeException();
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Lanzar evento si necesario
            OnDiasCambio(EventArgs.Empty);
        }

        private void OnDiasCambio(EventArgs e)
        {
            // Si se ha pedido invalidar, no se hace nada
            if (_invalidarEventos) return;

            // Refrescar respaldo días
            RefrescarBackendDias();

            // Lanzar evento
            DiasChanged?.Invoke(this, e);
        }
        
        /// <summary>
        /// Events are suppressed here and in the methods below, so DiasChanged is not raised and
        /// Dias is refreshed from the boxes.
        /// </summary>
        public void Ninguno()
        {
            _invalidarEventos = true;
            foreach (var chk in _checks)
            {
                chk.Checked = false;
            }
            _invalidarEventos = false;
            RefrescarBackendDias();
        }

        public void Todos()
        {
            _invalidarEventos = true;
            foreach (var chk in _checks)
            {
                chk.Checked = true;
            }
            _invalidarEventos = false;
            RefrescarBackendDias();
        }

        public void Laborables()
        {
            _invalidarEventos = true;

            foreach (DayOfWeek chk in Enum.GetValues(typeof(DayOfWeek)))
            {
                if (chk == DayOfWeek.Sunday|| chk == DayOfWeek.Saturday)
                {
                    CheckBoxFromDia(chk).Checked = false;
                }
                else
                {
                    CheckBoxFromDia(chk).Checked = true;
                }
            }
            _invalidarEventos = false;
            RefrescarBackendDias();
        }

        public void SetDia(DayOfWeek dia, bool valor)
        {
            _invalidarEventos = true;
            CheckBoxFromDia(dia).Checked = valor;
            _invalidarEventos = false;
            RefrescarBackendDias();
        }

        /// <summary>
        /// The letters are always in Monday-to-Sunday order, whatever the culture's first day.
        /// </summary>
        public string GetDiasAbreviados()
        {
            string retVal = "";
            if (CheckBoxFromDia(DayOfWeek.Monday).Checked) retVal += "l";
            if (CheckBoxFromDia(DayOfWeek.Tuesday).Checked) retVal += "m";
            if (CheckBoxFromDia(DayOfWeek.Wednesday).Checked) retVal += "x";
            if (CheckBoxFromDia(DayOfWeek.Thursday).Checked) retVal += "j";
            if (CheckBoxFromDia(DayOfWeek.Friday).Checked) retVal += "v";
            if (CheckBoxFromDia(DayOfWeek.Saturday).Checked) retVal += "s";
            if (CheckBoxFromDia(DayOfWeek.Sunday).Checked) retVal += "d";
            return retVal;
        }

        #endregion
    }
}
