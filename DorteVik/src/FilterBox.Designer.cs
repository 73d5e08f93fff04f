using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DorteVik
{
    public partial class FilterBox : UserControl
    {
        private string _textoPorDefecto;
        private string _cadenaFiltro;
        private bool _editando;

        private IList<object> _dataSource;
        private string _filterField;

        private class BGDataParameters
        {
            public string CadenaFiltro;
            public string CampoFiltrado;
            public List<object> Entradas;

            public BGDataParameters(string cadena, string campo, IList<object> entradas)
            {
                CadenaFiltro = cadena;
                CampoFiltrado = campo;

                // Forcing a copy of the list
                Entradas = new List<object>(entradas);
            }
        }

        private List<object> _filteredResult;

        private AutoResetEvent _autoresetFiltradoCalculado;

        private Font _fuenteBase;
        private Font _fuenteTextoPorDefecto;

        public event EventHandler FiltradoIniciado;
        public event EventHandler FiltradoTerminado;

        public FilterBox()
        {
            InitializeComponent();

            _filteredResult = new List<object>();
            _textoPorDefecto = "Filtrar...";
            _fuenteBase = this.Font;
            _fuenteTextoPorDefecto = new Font(this.Font, FontStyle.Italic);
            _autoresetFiltradoCalculado = new AutoResetEvent(false);
        }

        public string TextoPorDefecto
        {
            get { return _textoPorDefecto; }
            set { _textoPorDefecto = value; }
        }

        public IList<object> DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource != value)
                {
                    _dataSource = value;

                    OnDataSourceCambio(new EventArgs());
                }
            }
        }

        public string FilterField
        {
            get { return _filterField; }
            set
            {
                if (_filterField != value)
                {
                    _filterField = value;
                    OnFilterFieldCambio(new EventArgs());
                }
            }
        }

        public List<object> FilteredResult
        {
            get { return _filteredResult; }
        }

        private void _txFiltro_TextChanged(object sender, EventArgs e)
        {
            if (_editando)
            {
                // No hay que actualizar el texto
                return;
            }
            _cadenaFiltro = _txFiltro.Text;

            OnCadenaFiltroCambio(e);
        }

        private volatile bool _cancellationPending;
        private void DoWork_Filtrado(object objectState)
        {
            BGDataParameters parameters = (objectState as BGDataParameters);

            List<Tuple<object, int>> objetivos = new List<Tuple<object, int>>();
            bool cancelled = false;
            if (parameters.Entradas.Count > 0 && !string.IsNullOrEmpty(parameters.CadenaFiltro))
            {
                System.Reflection.PropertyInfo propFiltrado = parameters.Entradas[0].GetType().GetProperty(parameters.CampoFiltrado);
                foreach (object entrada in parameters.Entradas)
                {
                    // Checkear si se ha cancelado el trabajo o no
                    if (_cancellationPending)
                    {
                        cancelled = true;
                        objetivos.Clear();
                        break;
                    }

                    string cadenaOrigen = propFiltrado.GetValue(entrada, null) as string;
                    string cadenaObtenida = null;
                    int lev = Levenshtein.LevenshteinSubminimal(parameters.CadenaFiltro, cadenaOrigen, ref cadenaObtenida);
                    if (!string.IsNullOrWhiteSpace(cadenaObtenida) && lev < parameters.CadenaFiltro.Length)
                    {
                        objetivos.Add(new Tuple<object, int>(entrada, lev));
                    }
                }

                // Ordenar para que salgan ante todo los más relevantes
                objetivos.Sort((t1, t2) => t1.Item2 - t2.Item2);
            }
            else
            {
                // esta condición se da cuando la cadena de filtrado es vacía.
                objetivos.AddRange(parameters.Entradas.Cast<object>().Select(o => new Tuple<object, int>(o, 1)));
            }

            _autoresetFiltradoCalculado.Set();

            if (!cancelled)
            {
                RunWorkerCompleted_Filtrado(objetivos.Cast<Tuple<object, int>>().Select(t => t.Item1).ToArray());
            }
        }

        private void RunWorkerCompleted_Filtrado(object objectState)
        {
            if (InvokeRequired)
            {
                Invoke(new WaitCallback(RunWorkerCompleted_Filtrado), new object[] { objectState });
                return;
            }

            _filteredResult.Clear();
            _filteredResult.AddRange(objectState as object[]);

            OnFiltradoTerminado(new EventArgs());
        }

        private void _txFiltro_LostFocus(object sender, EventArgs e)
        {
            OnFocoCambio(e);
        }

        private void _txFiltro_GotFocus(object sender, EventArgs e)
        {
            OnFocoCambio(e);
        }

        private void _picLimpiar_Click(object sender, EventArgs e)
        {
            _txFiltro.Text = "";
            _txFiltro.Focus();
        }

        private void FilterBox_Load(object sender, EventArgs e)
        {
            _txFiltro.LostFocus += _txFiltro_LostFocus;
            _txFiltro.GotFocus += _txFiltro_GotFocus;

            _cadenaFiltro = "";
            if (!this.DesignMode)
            {
                OnCadenaFiltroCambio(e);
            }
            OnFocoCambio(e);
        }

        private void LanzarFiltrado()
        {
            if (_dataSource == null)
            {
                return;
            }

            _cancellationPending = true;
            _autoresetFiltradoCalculado.WaitOne(50);
            var parametros = new BGDataParameters(_cadenaFiltro, _filterField, _dataSource);
            _cancellationPending = false;
            _autoresetFiltradoCalculado.Reset();

            ThreadPool.QueueUserWorkItem(DoWork_Filtrado, parametros);
        }

        protected void OnCadenaFiltroCambio(EventArgs e)
        {
            _picLimpiar.Visible = !string.IsNullOrEmpty(_cadenaFiltro);
            LanzarFiltrado();

            OnFiltradoIniciado(e);
        }

        protected void OnFilterFieldCambio(EventArgs e)
        {
            LanzarFiltrado();
        }

        protected void OnDataSourceCambio(EventArgs e)
        {
            LanzarFiltrado();
        }

        protected void OnFiltradoIniciado(EventArgs e)
        {
            FiltradoIniciado?.Invoke(this, e);
        }

        protected void OnFiltradoTerminado(EventArgs e)
        {
            FiltradoTerminado?.Invoke(this, e);
        }

        private void OnFocoCambio(EventArgs e)
        {
            if (!string.IsNullOrEmpty(_cadenaFiltro))
            {
                // nada que hacer, estamos en medio de algo
                return;
            }

            _editando = true;
            if (!_txFiltro.Focused)
            {
                _txFiltro.ForeColor = DalvaRel.FrenteGrisClaro;
                _txFiltro.Font = _fuenteTextoPorDefecto;

                _txFiltro.Text = _textoPorDefecto;
            }
            else
            {
                _txFiltro.ForeColor = this.ForeColor;
                _txFiltro.Font = _fuenteBase;

                _txFiltro.Text = "";
            }
            _editando = false;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterBox));
            this._txFiltro = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._picLimpiar = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picLimpiar)).BeginInit();
            this.SuspendLayout();
            // 
            // _txFiltro
            // 
            this._txFiltro.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txFiltro.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txFiltro.Location = new System.Drawing.Point(22, 6);
            this._txFiltro.Name = "_txFiltro";
            this._txFiltro.Size = new System.Drawing.Size(150, 13);
            this._txFiltro.TabIndex = 0;
            this._txFiltro.TextChanged += new System.EventHandler(this._txFiltro_TextChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // _picLimpiar
            // 
            this._picLimpiar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._picLimpiar.BackColor = System.Drawing.SystemColors.Window;
            this._picLimpiar.Image = ((System.Drawing.Image)(resources.GetObject("_picLimpiar.Image")));
            this._picLimpiar.Location = new System.Drawing.Point(177, 5);
            this._picLimpiar.Name = "_picLimpiar";
            this._picLimpiar.Size = new System.Drawing.Size(16, 16);
            this._picLimpiar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._picLimpiar.TabIndex = 2;
            this._picLimpiar.TabStop = false;
            this._picLimpiar.Click += new System.EventHandler(this._picLimpiar_Click);
            // 
            // FilterBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._picLimpiar);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._txFiltro);
            this.Name = "FilterBox";
            this.Size = new System.Drawing.Size(196, 24);
            this.Load += new System.EventHandler(this.FilterBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picLimpiar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox _txFiltro;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox _picLimpiar;
    }
}
