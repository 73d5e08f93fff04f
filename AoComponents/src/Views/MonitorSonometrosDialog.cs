/*
 * Shows a list of items, bound by their Nombre property, in a read-only grid next to a statistics
 * panel for the item the user picks. A controller binds the list through SetSonometros. A click on
 * a data row hands that row's bound item to Controller.Seleccionar. Statistics pushed through
 * SetEstadisticas fill the value labels, and a null swaps the panel for the no-data notice.
 * LoadCultureResources fills the captions from ResourceManager keys, replacing the designer's
 * literal texts.
 */
using System.Collections.Generic;
using AoComponents.Controllers;
using AoComponents.Model;
using AoComponents.Services;
using TelveRel;
using TelveRel.Winforms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace AoComponents.Views
{
    public class MonitorSonometrosDialog : DialogBase, IMonitorSonometrosView
    {
        private System.ComponentModel.IContainer components;
        private AoComponents.UI.ReadonlyGridView _dgvSonometros;
        private System.Windows.Forms.TableLayoutPanel _tablaEstadisticas;
        private System.Windows.Forms.Label _tiempoEscuchando;
        private System.Windows.Forms.Label _fechaPrimeraMuestra;
        private System.Windows.Forms.Label _lbUltimoValor;
        private System.Windows.Forms.Label _lbMaximoValor;
        private System.Windows.Forms.Label _lbMinimoValor;
        private System.Windows.Forms.Label _lbValorMedio;
        private System.Windows.Forms.Label _ultimoValor;
        private System.Windows.Forms.Label _maximo;
        private System.Windows.Forms.Label _minimo;
        private System.Windows.Forms.Label _mediaValores;
        private System.Windows.Forms.Label _lbTiempoInicio;
        private System.Windows.Forms.Label _lbTiempoEscuchando;
        private System.Windows.Forms.Label _lbSinDatos;
        /// <summary>
        /// This is the grid's only column. It reads each item's Nombre through DataPropertyName,
        /// and LoadCultureResources replaces its header.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn spl;
                
        public MonitorSonometrosDialog()
        {
            InitializeComponent();            
            _dgvSonometros.CellClick += _dgvSonometros_CellClick;
            // Start with the no-data notice showing and the statistics table hidden until the
            // first statistics arrive.
            SetVisibilidadEstadisticas(false);
        }

        /// <summary>
        /// This is null when InnerController does not implement IMonitorSonometrosController.
        /// </summary>
        public IMonitorSonometrosController Controller => InnerController as IMonitorSonometrosController;

        /// <summary>
        /// A null argument means there is no data, which hides the table and shows the notice.
        /// </summary>
        private void ActualizarDatos(EstadisticasSonometro stats)
        {
            if (stats != null)
            {
                SetVisibilidadEstadisticas(true);
                // These three use plain ToString with no unit, so they follow the value type's
                // default format in the current culture.
                _ultimoValor.Text = stats.Ultimo.ToString();
                _maximo.Text = stats.Maximo.ToString();
                _minimo.Text = stats.Minimo.ToString();
                // Only the average gets two decimals and a dB suffix: 63.456 shows as "63.46 dB"
                // with the current culture's separator.
                _mediaValores.Text = $@"{stats.Media:N2} dB";
                // The "G" pattern gives the culture's short date followed by its long time, so
                // seconds are included.
                _fechaPrimeraMuestra.Text = stats.Inicio.ToString("G");
                // The resource string's {0} placeholder receives TiempoMuestreo.
                _tiempoEscuchando.Text = string.Format(ResourceManager.GetString("monitorsonometros._lbtiempoescucha.formato"), stats.TiempoMuestreo);
            }            
            else
            {
                SetVisibilidadEstadisticas(false);
            }
        }

        /// <summary>
        /// The table and the no-data label overlap on the form, so exactly one of them is shown at
        /// a time.
        /// </summary>
        private void SetVisibilidadEstadisticas(bool value)
        {
            _tablaEstadisticas.Visible = value;
            _lbSinDatos.Visible = !value;
        }

        private void _dgvSonometros_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header-row clicks report RowIndex -1, which would fail when indexing Rows.
            if (e.RowIndex < 0) return;

            // The cast relies on DataSource being the Sonometro list given to SetSonometros.
            var sonometro = (Sonometro)(_dgvSonometros.Rows[e.RowIndex]).DataBoundItem;
            Controller.Seleccionar(sonometro);

        }

        public void SetSonometros(IList<Sonometro> sonometros)
        {            
            // Binding replaces whatever rows the grid held. This list instance is what
            // DataBoundItem returns in the click handler, so its elements must be Sonometro for
            // that cast to hold.
            _dgvSonometros.DataSource = sonometros;
        }

        public void SetEstadisticas(EstadisticasSonometro estadisticas)
        {
            ActualizarDatos(estadisticas);
        }

        protected override  void LoadCultureResources()
        {            
            // The base runs first so that the assignments below take precedence over anything it
            // sets on the same controls.
            base.LoadCultureResources();
            _lbSinDatos.Text = ResourceManager.GetString("monitorsonometros._lbsindatos.text");
            Text = ResourceManager.GetString("monitorsonometros.text");
            // This replaces the designer header text and stays the same in every culture.
            spl.HeaderText = "SPL";
            _lbUltimoValor.Text = ResourceManager.GetString("monitorsonometros._lbultimovalor.text");
            _lbMaximoValor.Text = ResourceManager.GetString("monitorsonometros._lbmaximovalor.text");
            _lbMinimoValor.Text = ResourceManager.GetString("monitorsonometros._lbminimovalor.text");
            _lbValorMedio.Text = ResourceManager.GetString("monitorsonometros._lbvalormedio.text");
            _lbTiempoInicio.Text = ResourceManager.GetString("monitorsonometros._lbtiempoinicio.text");
            _lbTiempoEscuchando.Text = ResourceManager.GetString("monitorsonometros._lbtiempoescuchando.text");
        }
        
        /// <summary>
        /// Disposes the components container only on an explicit Dispose call rather than from a
        /// finalizer, then lets the base release the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The statistics table has two columns split 40/60 percent and six 33-pixel rows, which
        /// take 198 pixels of its 199-pixel height. Each row holds one caption-value pair, with the
        /// values starting at x=160. Placeholder texts such as "label10" are overwritten by
        /// ActualizarDatos in the same call that makes the table visible. Layout is suspended while
        /// controls are added and resumed at the end, so nothing is laid out piecemeal.
        /// </summary>
        private void InitializeComponent()
        {
            this._tablaEstadisticas = new System.Windows.Forms.TableLayoutPanel();
            this._tiempoEscuchando = new System.Windows.Forms.Label();
            this._fechaPrimeraMuestra = new System.Windows.Forms.Label();
            this._lbUltimoValor = new System.Windows.Forms.Label();
            this._lbMaximoValor = new System.Windows.Forms.Label();
            this._lbMinimoValor = new System.Windows.Forms.Label();
            this._lbValorMedio = new System.Windows.Forms.Label();
            this._ultimoValor = new System.Windows.Forms.Label();
            this._maximo = new System.Windows.Forms.Label();
            this._minimo = new System.Windows.Forms.Label();
            this._mediaValores = new System.Windows.Forms.Label();
            this._lbTiempoInicio = new System.Windows.Forms.Label();
            this._lbTiempoEscuchando = new System.Windows.Forms.Label();
            this._lbSinDatos = new System.Windows.Forms.Label();
            this._dgvSonometros = new AoComponents.UI.ReadonlyGridView();
            this.spl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._tablaEstadisticas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvSonometros)).BeginInit();
            this.SuspendLayout();
            // 
            // _tablaEstadisticas
            // 
            this._tablaEstadisticas.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tablaEstadisticas.ColumnCount = 2;
            this._tablaEstadisticas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.10152F));
            this._tablaEstadisticas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.89848F));
            this._tablaEstadisticas.Controls.Add(this._tiempoEscuchando, 1, 5);
            this._tablaEstadisticas.Controls.Add(this._fechaPrimeraMuestra, 1, 4);
            this._tablaEstadisticas.Controls.Add(this._lbUltimoValor, 0, 0);
            this._tablaEstadisticas.Controls.Add(this._lbMaximoValor, 0, 1);
            this._tablaEstadisticas.Controls.Add(this._lbMinimoValor, 0, 2);
            this._tablaEstadisticas.Controls.Add(this._lbValorMedio, 0, 3);
            this._tablaEstadisticas.Controls.Add(this._ultimoValor, 1, 0);
            this._tablaEstadisticas.Controls.Add(this._maximo, 1, 1);
            this._tablaEstadisticas.Controls.Add(this._minimo, 1, 2);
            this._tablaEstadisticas.Controls.Add(this._mediaValores, 1, 3);
            this._tablaEstadisticas.Controls.Add(this._lbTiempoInicio, 0, 4);
            this._tablaEstadisticas.Controls.Add(this._lbTiempoEscuchando, 0, 5);
            this._tablaEstadisticas.Location = new System.Drawing.Point(148, 8);
            this._tablaEstadisticas.Name = "_tablaEstadisticas";
            this._tablaEstadisticas.RowCount = 6;
            this._tablaEstadisticas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tablaEstadisticas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tablaEstadisticas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tablaEstadisticas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tablaEstadisticas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tablaEstadisticas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tablaEstadisticas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tablaEstadisticas.Size = new System.Drawing.Size(394, 199);
            this._tablaEstadisticas.TabIndex = 10;
            // 
            // _tiempoEscuchando
            // 
            this._tiempoEscuchando.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tiempoEscuchando.AutoSize = true;
            this._tiempoEscuchando.Location = new System.Drawing.Point(160, 175);
            this._tiempoEscuchando.Name = "_tiempoEscuchando";
            this._tiempoEscuchando.Size = new System.Drawing.Size(41, 13);
            this._tiempoEscuchando.TabIndex = 13;
            this._tiempoEscuchando.Text = "label10";
            // 
            // _fechaPrimeraMuestra
            // 
            this._fechaPrimeraMuestra.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._fechaPrimeraMuestra.AutoSize = true;
            this._fechaPrimeraMuestra.Location = new System.Drawing.Point(160, 142);
            this._fechaPrimeraMuestra.Name = "_fechaPrimeraMuestra";
            this._fechaPrimeraMuestra.Size = new System.Drawing.Size(41, 13);
            this._fechaPrimeraMuestra.TabIndex = 11;
            this._fechaPrimeraMuestra.Text = "label10";
            // 
            // _lbUltimoValor
            // 
            this._lbUltimoValor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbUltimoValor.AutoSize = true;
            this._lbUltimoValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbUltimoValor.Location = new System.Drawing.Point(3, 10);
            this._lbUltimoValor.Name = "_lbUltimoValor";
            this._lbUltimoValor.Size = new System.Drawing.Size(67, 13);
            this._lbUltimoValor.TabIndex = 0;
            this._lbUltimoValor.Text = "Last Value";
            // 
            // _lbMaximoValor
            // 
            this._lbMaximoValor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbMaximoValor.AutoSize = true;
            this._lbMaximoValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbMaximoValor.Location = new System.Drawing.Point(3, 43);
            this._lbMaximoValor.Name = "_lbMaximoValor";
            this._lbMaximoValor.Size = new System.Drawing.Size(58, 13);
            this._lbMaximoValor.TabIndex = 1;
            this._lbMaximoValor.Text = "Maximum";
            // 
            // _lbMinimoValor
            // 
            this._lbMinimoValor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbMinimoValor.AutoSize = true;
            this._lbMinimoValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbMinimoValor.Location = new System.Drawing.Point(3, 76);
            this._lbMinimoValor.Name = "_lbMinimoValor";
            this._lbMinimoValor.Size = new System.Drawing.Size(55, 13);
            this._lbMinimoValor.TabIndex = 2;
            this._lbMinimoValor.Text = "Minimum";
            // 
            // _lbValorMedio
            // 
            this._lbValorMedio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbValorMedio.AutoSize = true;
            this._lbValorMedio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbValorMedio.Location = new System.Drawing.Point(3, 109);
            this._lbValorMedio.Name = "_lbValorMedio";
            this._lbValorMedio.Size = new System.Drawing.Size(54, 13);
            this._lbValorMedio.TabIndex = 3;
            this._lbValorMedio.Text = "Average";
            // 
            // _ultimoValor
            // 
            this._ultimoValor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ultimoValor.AutoSize = true;
            this._ultimoValor.Location = new System.Drawing.Point(160, 10);
            this._ultimoValor.Name = "_ultimoValor";
            this._ultimoValor.Size = new System.Drawing.Size(35, 13);
            this._ultimoValor.TabIndex = 4;
            this._ultimoValor.Text = "label7";
            // 
            // _maximo
            // 
            this._maximo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._maximo.AutoSize = true;
            this._maximo.Location = new System.Drawing.Point(160, 43);
            this._maximo.Name = "_maximo";
            this._maximo.Size = new System.Drawing.Size(35, 13);
            this._maximo.TabIndex = 5;
            this._maximo.Text = "label8";
            // 
            // _minimo
            // 
            this._minimo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._minimo.AutoSize = true;
            this._minimo.Location = new System.Drawing.Point(160, 76);
            this._minimo.Name = "_minimo";
            this._minimo.Size = new System.Drawing.Size(35, 13);
            this._minimo.TabIndex = 6;
            this._minimo.Text = "label9";
            // 
            // _mediaValores
            // 
            this._mediaValores.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._mediaValores.AutoSize = true;
            this._mediaValores.Location = new System.Drawing.Point(160, 109);
            this._mediaValores.Name = "_mediaValores";
            this._mediaValores.Size = new System.Drawing.Size(41, 13);
            this._mediaValores.TabIndex = 7;
            this._mediaValores.Text = "label10";
            // 
            // _lbTiempoInicio
            // 
            this._lbTiempoInicio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbTiempoInicio.AutoSize = true;
            this._lbTiempoInicio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbTiempoInicio.Location = new System.Drawing.Point(3, 142);
            this._lbTiempoInicio.Name = "_lbTiempoInicio";
            this._lbTiempoInicio.Size = new System.Drawing.Size(74, 13);
            this._lbTiempoInicio.TabIndex = 8;
            this._lbTiempoInicio.Text = "First sample";
            // 
            // _lbTiempoEscuchando
            // 
            this._lbTiempoEscuchando.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbTiempoEscuchando.AutoSize = true;
            this._lbTiempoEscuchando.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbTiempoEscuchando.Location = new System.Drawing.Point(3, 175);
            this._lbTiempoEscuchando.Name = "_lbTiempoEscuchando";
            this._lbTiempoEscuchando.Size = new System.Drawing.Size(85, 13);
            this._lbTiempoEscuchando.TabIndex = 10;
            this._lbTiempoEscuchando.Text = "Time listening";
            // 
            // _lbSinDatos
            // 
            this._lbSinDatos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbSinDatos.Location = new System.Drawing.Point(180, 99);
            this._lbSinDatos.Name = "_lbSinDatos";
            this._lbSinDatos.Size = new System.Drawing.Size(345, 23);
            this._lbSinDatos.TabIndex = 11;
            this._lbSinDatos.Text = "NO HAY DATOS PARA MOSTRAR";
            this._lbSinDatos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _dgvSonometros
            // 
            this._dgvSonometros.AllowUserToAddRows = false;
            this._dgvSonometros.AllowUserToDeleteRows = false;
            this._dgvSonometros.AllowUserToResizeRows = false;
            this._dgvSonometros.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._dgvSonometros.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgvSonometros.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvSonometros.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.spl});
            this._dgvSonometros.Location = new System.Drawing.Point(3, 8);
            this._dgvSonometros.Name = "_dgvSonometros";
            this._dgvSonometros.ReadOnly = true;
            this._dgvSonometros.RowHeadersVisible = false;
            this._dgvSonometros.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvSonometros.Size = new System.Drawing.Size(139, 250);
            this._dgvSonometros.TabIndex = 9;
            // 
            // spl
            // 
            this.spl.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.spl.DataPropertyName = "Nombre";
            this.spl.HeaderText = "Sonometros";
            this.spl.Name = "spl";
            this.spl.ReadOnly = true;
            // 
            // MonitorSonometrosDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 270);
            this.Controls.Add(this._dgvSonometros);
            this.Controls.Add(this._lbSinDatos);
            this.Controls.Add(this._tablaEstadisticas);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(640, 480);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(532, 300);
            this.Name = "MonitorSonometrosDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "MONITOR SONOMETROS";
            this._tablaEstadisticas.ResumeLayout(false);
            this._tablaEstadisticas.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvSonometros)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
