/*
 * A text box with a clear button and a borderless popup form holding a HighlightList. As the user
 * types, each string in the source array is scored against the input with
 * Levenshtein.LevenshteinSubminimal, and the matches are listed by ascending distance, each with
 * the start and length of its matched fragment. Typing and assigning Fuente both run OnCambioTexto
 * and then OnLongitudTextoCambio, so the list is refilled before the popup is shown or hidden.
 * Clicking an item copies it into the text box, and the popup is placed below the text box in
 * screen coordinates when shown and whenever the parent moves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DorteVik
{
    internal class SuggestBox : UserControl
    {
	    /// <summary>
	    /// One candidate: the full source string, the fragment the Levenshtein call returned, its
	    /// distance, and where that fragment first occurs in the string.
	    /// </summary>
	    private class SuggestItem
        {
            public string Texto;
            public string Tramo;
            public int DistanciaLeven;
            public int IdxInicio;

            public SuggestItem()
            {

            }
        }
        
        private Button _btBorrar;
        private string[] _fuente;
        private HighlightList _lista;
        private System.Windows.Forms.Form _popup;
        private Control _popupParent;
        private TextBox _txTexto;
        private System.ComponentModel.IContainer components;

        public SuggestBox()
        {
            InitializeComponent();
            this.LostFocus += this_LostFocus;
            // Starts empty so the filtering loop runs zero times until Fuente is assigned.
            _fuente = new string[0];
            _txTexto.TextChanged += _txTexto_TextChanged;
            _popup = new Form();
            _popup.FormBorderStyle = FormBorderStyle.None;
            // The position is taken in control coordinates and then converted to screen
            // coordinates, since the popup is a separate form. The control is not placed yet here,
            // so showing the popup computes this again.
            _popup.Location = new Point(_txTexto.Bounds.Left, _txTexto.Bounds.Bottom);
            _popup.Location = this.PointToScreen(_popup.Location);
            _popup.Size = new Size(this.Width, 150);
            _popup.ShowInTaskbar = false;
            _lista = new HighlightList();
            _lista.MaxItems = 6;
            _popup.Controls.Add(_lista);
            _lista.Dock = DockStyle.Fill;
            _lista.MouseClick += _lista_MouseClick;
            _btBorrar.Click += _btBorrar_Click;
        }

        private void _btBorrar_Click(object sender, EventArgs e)
        {
            _popup.Hide();
            // Clearing the text raises TextChanged. OnCambioTexto does nothing on blank text, so
            // the old entries stay in the list until the next non-blank input.
            _txTexto.Text = string.Empty;
            _txTexto.Focus();
        }

        private void _lista_MouseClick(object sender, MouseEventArgs e)
        {
            // A null or empty selection is ignored and the popup stays open.
            string seleccionado = _lista.GetCadenaSeleccionada();
            if (!string.IsNullOrEmpty(seleccionado))
            {
                // This raises TextChanged, which refilters against the chosen text while the popup
                // is still visible. The next line then hides it.
                _txTexto.Text = seleccionado;
                _popup.Hide();
            }
        }

        private void _txTexto_TextChanged(object sender, EventArgs e)
        {
            OnCambioTexto();
            OnLongitudTextoCambio();
        }

        /// <summary>
        /// Cuando cambia el texto.
        /// </summary>
        protected void OnCambioTexto()
        {
            string tramo = null;
            string textoInput = _txTexto.Text;

            if (!string.IsNullOrWhiteSpace(textoInput))
            {
                Font fuente = new Font(this.Font, FontStyle.Bold);
                List<SuggestItem> listSugerencias = new List<SuggestItem>();
                int distanciaLevenshtein;
                

                for (int i = 0; i < _fuente.Length; i++)
                {
                    // Reset on each pass because the fragment comes back by ref, and a value left
                    // from the previous string must not be reused.
                    tramo = null;
                    distanciaLevenshtein = Levenshtein.LevenshteinSubminimal(textoInput, _fuente[i], ref tramo);
                    if (!string.IsNullOrWhiteSpace(tramo))
                    {
                        // Keeps a match only if the distance is below the input length. For input
                        // "casa" (length 4), distance 1 is kept and distance 4 is dropped.
                        if (distanciaLevenshtein < textoInput.Length)
                        {
                            SuggestItem sugerencia = new SuggestItem();
                            sugerencia.Texto = _fuente[i];
                            // IndexOf gives the first occurrence of the fragment, which is what
                            // gets highlighted if it appears more than once.
                            sugerencia.IdxInicio = _fuente[i].IndexOf(tramo);
                            sugerencia.Tramo = tramo;
                            sugerencia.DistanciaLeven = distanciaLevenshtein;
                            listSugerencias.Add(sugerencia);
                        }                       
                    }
                }
                // Sorts by ascending distance. List.Sort is not stable, so entries with equal
                // distance may lose their source order.
                listSugerencias.Sort(SuggestItemComparerByDistance);
                _lista.BeginUpdate();
                _lista.Clear();
                for (int i = 0; i < listSugerencias.Count; i++)
                {
                    _lista.SetNuevaCadena(listSugerencias[i].Texto, listSugerencias[i].IdxInicio, listSugerencias[i].Tramo.Length);
                }              
                _lista.EndUpdate(true);
            }
        }

        /// <summary>
        /// Oculta el desplegable si el texto del textbox está vacío y lo muestra en caso contrario
        /// </summary>
        protected void OnLongitudTextoCambio()
        {
            // Whitespace-only text counts as empty here, matching the check in OnCambioTexto.
            if (string.IsNullOrWhiteSpace(_txTexto.Text))
            {
                if (_popup.Visible)
                {
                    _popup.Hide();
                }
            }
            else if (!_popup.Visible)
            {
                // The popup gets this control as its owner, and it is placed after Show. Focus is
                // then returned to the text box so typing continues in it.
                _popup.Show(this);
                _popup.Location = new Point(_txTexto.Bounds.Left, _txTexto.Bounds.Bottom);
                _popup.Location = this.PointToScreen(_popup.Location);
                _popup.BringToFront();
                _txTexto.Focus();
            }
        }

        /// <summary>
        /// When the parent control changes. Move event on the parent will call TopLevelControl_Move
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnParentChanged(EventArgs e)
        {
            // Unhooks the previous parent so a reparented control stops following it. Only the
            // direct Parent's Move is tracked.
            if (_popupParent != null)
            {
                _popupParent.Move -= TopLevelControl_Move;
            }
            _popupParent = Parent;
            if (_popupParent != null)
            {
                _popupParent.Move += TopLevelControl_Move;
            }
            base.OnParentChanged(e);
        }

        private static int SuggestItemComparerByDistance(SuggestItem a, SuggestItem b)
        {
            return (a.DistanciaLeven - b.DistanciaLeven);
        }

        private void this_LostFocus(object sender, EventArgs e)
        {
            // If focus moved into the list, the popup stays open so the click on an item can still
            // be handled.
            if (!_lista.Focused)
            {
                _popup.Hide();
            }
        }

        /// <summary>
        /// This is an event handler for the form's Move event. Moving the form will move the popup with it
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        private void TopLevelControl_Move(object sender, EventArgs e)
        {
            _popup.SuspendLayout();
            // Same conversion as when the popup is shown: the text box's bottom-left corner,
            // converted to screen coordinates.
            _popup.Location = new Point(_txTexto.Bounds.Left, _txTexto.Bounds.Bottom);
            _popup.Location = this.PointToScreen(_popup.Location);
            _popup.BringToFront();
            _popup.ResumeLayout();
        }

        public string[] Fuente
        {
            get { return _fuente; }
            // Assigning reruns filtering and visibility for the current text. A null array makes
            // OnCambioTexto throw when the text is not blank.
            set
            {
                _fuente = value;
                OnCambioTexto();
                OnLongitudTextoCambio();
            }
        }

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
        	this._txTexto = new System.Windows.Forms.TextBox();
        	this._btBorrar = new System.Windows.Forms.Button();
        	this.SuspendLayout();
        	// 
        	// _tbTexto
        	// 
        	this._txTexto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        	            | System.Windows.Forms.AnchorStyles.Left) 
        	            | System.Windows.Forms.AnchorStyles.Right)));
        	this._txTexto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this._txTexto.Location = new System.Drawing.Point(3, 3);
        	this._txTexto.Name = "_tbTexto";
        	this._txTexto.Size = new System.Drawing.Size(134, 20);
        	this._txTexto.TabIndex = 0;
        	// 
        	// _btBorrar
        	// 
        	this._btBorrar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        	            | System.Windows.Forms.AnchorStyles.Right)));
        	this._btBorrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this._btBorrar.Location = new System.Drawing.Point(139, 3);
        	this._btBorrar.Name = "_btBorrar";
        	this._btBorrar.Size = new System.Drawing.Size(20, 20);
        	this._btBorrar.TabIndex = 1;
        	this._btBorrar.Text = "X";
        	this._btBorrar.UseVisualStyleBackColor = true;
        	// 
        	// SuggestBox
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this._btBorrar);
        	this.Controls.Add(this._txTexto);
        	this.Name = "SuggestBox";
        	this.Size = new System.Drawing.Size(163, 27);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
        #endregion
    }
}
