/*
 * Esta ventada permite la gestión de las listas de reproducción por parte del usuario
 * La ventana muestra las playlist que hay en la base de datos con su número de pistas y su duración
 * El usuario tendrá la posibilidad de apuntar una lista a la que eliminar, editar, exportar a archivo M3U
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AoComponents.UI.Legacy;
using System.ComponentModel;
using DorteVik;
using ZenteTo;
using static ZenteTo.ZenteToSet;
using Evbeto.AIP;

namespace DortaLix
{
    /// <summary>
    /// Descripción breve de ListaPlaylistFrm.
    /// </summary>
    public class ListaPlaylistFrm : System.Windows.Forms.Form, ICulturizable
    {
        private System.Windows.Forms.Button _btNueva;
        private System.Windows.Forms.Button _btSalir;
        private System.Windows.Forms.Button _btEditar;
        private System.Windows.Forms.Button _btBorrar;
        /// <summary>
        /// Shows one row per playlist; each item's Tag holds the playlist ID as an int, which the
        /// handlers cast back and pass to FindByID, and its two subitems hold the track count and
        /// the total duration.
        /// </summary>
        private System.Windows.Forms.ListView _lista;
        private System.Windows.Forms.ColumnHeader _colNombre;
        private System.Windows.Forms.ColumnHeader _colNumeroPistas;
        private System.Windows.Forms.ColumnHeader _colDuracion;
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button _btExportarArchivo;

        /// <summary>
        /// Shared playlist table taken from the provider's dataset; rows added, edited or deleted
        /// here stay pending until ActualizarBD sends them to the database.
        /// </summary>
        private ZenteToSet.ListasReproduccionDataTable _tablaListas;
        /// <summary>
        /// Shared track table whose rows belong to a playlist row; its added and deleted rows are
        /// saved by ActualizarBD.
        /// </summary>
        private ZenteToSet.PistasListasReproduccionDataTable _tablaPistasListasReproduccion;
        /// <summary>
        /// True while a background save runs; OnFormClosing reads it to refuse closing until the
        /// save completes.
        /// </summary>
        private bool _actualizando;
        private DorteVik.AoWaitComponent _animacionEspera;
        private Label _lbDummy; // Control que cubre la lista de resultados cuando se refresca una consulta a una fuente

        /// <summary>
        /// InitializeComponent must run before Init, because Init reads _lista's location and size
        /// and attaches handlers to the designer's buttons.
        /// </summary>
        public ListaPlaylistFrm()
        {
            //
            // Necesario para admitir el Diseñador de Windows Forms
            //
            InitializeComponent();
            Init();
        }
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this._btNueva = new System.Windows.Forms.Button();
            this._btSalir = new System.Windows.Forms.Button();
            this._btEditar = new System.Windows.Forms.Button();
            this._btBorrar = new System.Windows.Forms.Button();
            this._lista = new System.Windows.Forms.ListView();
            this._colNombre = new System.Windows.Forms.ColumnHeader();
            this._colNumeroPistas = new System.Windows.Forms.ColumnHeader();
            this._colDuracion = new System.Windows.Forms.ColumnHeader();
            this._btExportarArchivo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btNueva
            // 
            this._btNueva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btNueva.Location = new System.Drawing.Point( 12, 182 );
            this._btNueva.Name = "_btNueva";
            this._btNueva.Size = new System.Drawing.Size( 75, 23 );
            this._btNueva.TabIndex = 0;
            this._btNueva.Text = "_NUEVO_";
            this._btNueva.UseVisualStyleBackColor = true;
            // 
            // _btSalir
            // 
            this._btSalir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btSalir.Location = new System.Drawing.Point( 439, 182 );
            this._btSalir.Name = "_btSalir";
            this._btSalir.Size = new System.Drawing.Size( 75, 23 );
            this._btSalir.TabIndex = 1;
            this._btSalir.Text = "_SALIR_";
            this._btSalir.UseVisualStyleBackColor = true;
            // 
            // _btEditar
            // 
            this._btEditar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btEditar.Location = new System.Drawing.Point( 93, 182 );
            this._btEditar.Name = "_btEditar";
            this._btEditar.Size = new System.Drawing.Size( 75, 23 );
            this._btEditar.TabIndex = 2;
            this._btEditar.Text = "_EDIT_";
            this._btEditar.UseVisualStyleBackColor = true;
            // 
            // _btBorrar
            // 
            this._btBorrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btBorrar.Location = new System.Drawing.Point( 199, 182 );
            this._btBorrar.Name = "_btBorrar";
            this._btBorrar.Size = new System.Drawing.Size( 75, 23 );
            this._btBorrar.TabIndex = 3;
            this._btBorrar.Text = "_BORRAR_";
            this._btBorrar.UseVisualStyleBackColor = true;
            // 
            // _lista
            // 
            this._lista.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this._colNombre,
            this._colNumeroPistas,
            this._colDuracion} );
            this._lista.FullRowSelect = true;
            this._lista.Location = new System.Drawing.Point( 12, 12 );
            this._lista.Name = "_lista";
            this._lista.Size = new System.Drawing.Size( 502, 164 );
            this._lista.TabIndex = 4;
            this._lista.UseCompatibleStateImageBehavior = false;
            this._lista.View = System.Windows.Forms.View.Details;
            // 
            // _colNombre
            // 
            this._colNombre.Text = "_NOMBRE_";
            this._colNombre.Width = 298;
            // 
            // _colNumeroPistas
            // 
            this._colNumeroPistas.Text = "_PISTAS_";
            this._colNumeroPistas.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _colDuracion
            // 
            this._colDuracion.Text = "_DURACION_";
            this._colDuracion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._colDuracion.Width = 111;
            // 
            // _btExportarArchivo
            // 
            this._btExportarArchivo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btExportarArchivo.Location = new System.Drawing.Point( 304, 182 );
            this._btExportarArchivo.Name = "_btExportarArchivo";
            this._btExportarArchivo.Size = new System.Drawing.Size( 104, 23 );
            this._btExportarArchivo.TabIndex = 5;
            this._btExportarArchivo.Text = "_M3U_";
            this._btExportarArchivo.UseVisualStyleBackColor = true;
            // 
            // ListaPlaylistFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 526, 217 );
            this.Controls.Add( this._lista );
            this.Controls.Add( this._btExportarArchivo );
            this.Controls.Add( this._btBorrar );
            this.Controls.Add( this._btEditar );
            this.Controls.Add( this._btSalir );
            this.Controls.Add( this._btNueva );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListaPlaylistFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ListaPlaylist";
            this.ResumeLayout( false );

        }
        #endregion
        /// <summary>
        /// Order matters: CargarLista needs the tables assigned above, and
        /// OnSelectedPlaylistChanged reads the list that CargarLista has just filled.
        /// </summary>
        private void Init()
        {
            _tablaListas = ZenteToProvider.GetInstance().DataSet.ListasReproduccion;
            _tablaPistasListasReproduccion = ZenteToProvider.GetInstance().DataSet.PistasListasReproduccion;
            _animacionEspera = new AoWaitComponent();
            _actualizando = false;

            // The label gets _lista's exact location and size and stays hidden; during a save it
            // is shown on top so the list cannot be used and carries the wait animation.
            _lbDummy = new Label();
            Controls.Add( _lbDummy );
            _lbDummy.Visible = false;
            _lbDummy.AutoSize = false;
            _lbDummy.Location = _lista.Location;
            _lbDummy.Size = _lista.Size;
            _lbDummy.Text = "";

            //Eventos
            _btSalir.Click += new EventHandler( _btSalir_Click );
            _btNueva.Click += new EventHandler( _btNueva_Click );
            _btEditar.Click += new EventHandler( _btEditar_Click );
            _btBorrar.Click += new EventHandler( _btBorrar_Click );
            _btExportarArchivo.Click += new EventHandler( _btExportarArchivo_Click );

            // Edit and Delete availability is recomputed on each click on the list, and a double
            // click opens the clicked playlist in the editor.
            _lista.Click += new EventHandler( _lista_Click );
            _lista.DoubleClick += new EventHandler( _lista_DoubleClick );


            CargarIdiomaActual();
            CargarLista();

            // No item is selected right after loading, so the form starts with Edit and Delete
            // disabled.
            OnSelectedPlaylistChanged();
        }

        // Cuando la selección de la lista cambie los botones editar y borrar solo están disponibles si hay algún item seleccionado
        private void OnSelectedPlaylistChanged()
        {
            // Any selection, even of several items, enables both buttons; the handlers themselves
            // act only when exactly one item is selected.
            bool entero = _lista.SelectedItems.Count > 0;
            _btEditar.Enabled = entero;
            _btBorrar.Enabled = entero;
        }

        // Método para mostrar en la lista las playlist que hay en la base de datos
        private void CargarLista()
        {
            // The whole list is rebuilt from the tables on every call, so after each background
            // save it reflects the stored state.
            _lista.Items.Clear();

            _lista.BeginUpdate();
            ListViewItem item;
            ListasReproduccionRow lista;
            for ( int i = 0; i < _tablaListas.Count; ++i )
            {
                lista = _tablaListas[i];
                item = new ListViewItem();
                // Stored as an int because every handler unboxes Tag with an (int) cast before
                // looking up the row.
                item.Tag = (int)lista.ID;
                item.Text = lista.Nombre;
                item.SubItems.Add( Convert.ToString( NumeroPistas( lista ) ) );
                TimeSpan duracionTotal = DuracionTotalPlaylist( lista );
                // Shows the total as hours, minutes and seconds; e.g. 3725 seconds is displayed as
                // 01:02:05.
                item.SubItems.Add( String.Format( "{0:hh\\:mm\\:ss}", duracionTotal ) );
                _lista.Items.Add( item );
            }
            _lista.EndUpdate();
        }

        // Método para acceder a la ventana de edición de playlist y procesar el resultado
        private void EditarPlaylist( ListasReproduccionRow row )
        {
            // Crear la lista de Pistas de la lista de reproducción
            List<MediaInfo> pistas = new List<MediaInfo>();
            // The row array is kept because, when the tracks changed, these same rows are deleted
            // below before the new set is added.
            PistasListasReproduccionRow[] pistasDeLaLista = row.GetPistasListasReproduccionRows();
            for ( int i = 0; i < pistasDeLaLista.Length; ++i )
            {
                PistasListasReproduccionRow pista = pistasDeLaLista[i];
                MediaInfo pistaMostrar = new MediaInfo();
                pistaMostrar.Ruta = pista.Path;
                // Durations are stored as whole seconds; e.g. 245 becomes a TimeSpan of 00:04:05
                // for the editor.
                TimeSpan duracion = new TimeSpan( 0, 0, 0, (int)pista.Duracion );
                pistaMostrar.Duracion = duracion;
                pistaMostrar.Titulo = pista.Nombre;
                pistas.Add( pistaMostrar );
            }
            // Llamar la ventada de edicion para que cree el nuevo conjunto de MediaInfo seleccionados
            EdicionPlaylistFrm edicionPlaylist = new EdicionPlaylistFrm( row.Nombre, pistas.ToArray() );
            // The handler is attached before ShowDialog so the editor can ask this form whether
            // the typed name is acceptable.
            edicionPlaylist.ValidandoNombre += new CancelEventHandler( EdicionPlaylist_ValidandoNombre );
            // Nothing in the tables changes unless the dialog returns OK.
            if ( edicionPlaylist.ShowDialog( this ) == DialogResult.OK )
            {
                // Actualizar la Playlist con estos datos
                if ( edicionPlaylist.NombreListaOriginal != edicionPlaylist.NombreLista )
                {
                    // Only a changed name is written to the row.
                    row.Nombre = edicionPlaylist.NombreLista;
                }
                if ( edicionPlaylist.HayCambiosPistas ) // Borrar todas las Pistas para la Playlist y crear nuevas con la información proveniente de la ventana MediaInfo
                {
                    // The old rows are marked deleted and new ones added in the editor's order, so
                    // ActualizarBD sees them as Deleted and Added changes.
                    for ( int i = 0; i < pistasDeLaLista.Length; ++i )
                    {
                        pistasDeLaLista[i].Delete();
                    }
                    MediaInfo[] mis = edicionPlaylist.Pistas;
                    for ( int i = 0; i < mis.Length; ++i )
                    {
                        MediaInfo mi = mis[i];
                        // Duration goes back to whole seconds by truncation; e.g. 4 minutes 5.7
                        // seconds is stored as 245.
                        _tablaPistasListasReproduccion.AddPistasListasReproduccionRow( row, mis[i].Ruta, (int)mi.Duracion.TotalSeconds, mi.Titulo );
                    }
                }
                // The save runs on a background worker; the list on screen is refreshed only when
                // it completes.
                AsyncActualizarBD();
            }
        }

        // Método para crear una nueva playlist
        private void NuevaPlaylist()
        {
            // The parameterless editor starts empty; on OK a new playlist row is created with an
            // empty description and one track row per MediaInfo.
            EdicionPlaylistFrm edicionPlaylist = new EdicionPlaylistFrm();
            edicionPlaylist.ValidandoNombre += new CancelEventHandler( EdicionPlaylist_ValidandoNombre );
            if ( edicionPlaylist.ShowDialog( this ) == DialogResult.OK )
            {
                // Añadir los datos a la base de datos
                ListasReproduccionRow nuevaLista = _tablaListas.NewListasReproduccionRow();
                nuevaLista.Nombre = edicionPlaylist.NombreLista;
                nuevaLista.Descripcion = "";
                // The playlist row is added to its table before the tracks, since each track row
                // is added with this row as its parent.
                _tablaListas.AddListasReproduccionRow( nuevaLista );
                for ( int i = 0; i < edicionPlaylist.Pistas.Length; ++i )
                {
                    MediaInfo mi = edicionPlaylist.Pistas[i];
                    _tablaPistasListasReproduccion.AddPistasListasReproduccionRow( nuevaLista, edicionPlaylist.Pistas[i].Ruta, (int)mi.Duracion.TotalSeconds, mi.Titulo );
                }
                AsyncActualizarBD();
            }
        }

        // Método para borrar una row de la base de datos
        private void BorrarPlaylist( int idRow )
        {
            AppResourceManager arm = new AppResourceManager();
            ListasReproduccionRow lista = _tablaListas.FindByID( idRow );
            // The confirmation text is the resource string filled in with the playlist name;
            // answering No leaves everything untouched.
            if ( MessageBox.Show( arm.GetString( "ListaPlaylistFrm.MessageBox.BorrarPlaylist.text", lista.Nombre ), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
            {
                // Child track rows are marked deleted first, then the playlist itself; nothing
                // reaches the database until ActualizarBD runs.
                PistasListasReproduccionRow[] pistas = lista.GetPistasListasReproduccionRows();
                for ( int i = 0; i < pistas.Length; ++i )
                {
                    pistas[i].Delete();
                }
                lista.Delete();
                AsyncActualizarBD();
            }
        }

        // Devuelve el número de pistas que hay para una lista concreta
        private int NumeroPistas( ListasReproduccionRow lista )
        {
            return lista.GetPistasListasReproduccionRows().Length;
        }

        // Devuelve un TimeSpan con la duración total de la playlist
        private TimeSpan DuracionTotalPlaylist( ListasReproduccionRow lista )
        {
            // Sums each track's stored seconds; e.g. 200 and 185 give 385, shown as 00:06:25. If
            // any duration cannot be read or converted, the whole total falls back to 0 instead of
            // a partial sum.
            int duracionTotalPlaylist = 0;
            try
            {
                PistasListasReproduccionRow[] pistas = lista.GetPistasListasReproduccionRows();
                for ( int i = 0; i < pistas.Length; ++i )
                {
                    duracionTotalPlaylist += Convert.ToInt32( pistas[i].Duracion );
                }
            }
            catch ( Exception )
            {
                duracionTotalPlaylist = 0;
            }
            return TimeSpan.FromSeconds( duracionTotalPlaylist );
        }

        // Método para actualizar la base de datos con los cambios producidos
        private void ActualizarBD()
        {
            // Runs on the worker thread; it uses the provider's shared adapters and only touches
            // the tables, never a control.
            ZenteTo.ZenteToSetTableAdapters.PistasListasReproduccionTableAdapter pistasListasReproduccionTableAdapter = ZenteToProvider.GetInstance().Adaptadores.PistasListasReproduccionTableAdapter;
            ZenteTo.ZenteToSetTableAdapters.ListasReproduccionTableAdapter listasRepordccionTableAdapter = ZenteToProvider.GetInstance().Adaptadores.ListasReproduccionTableAdapter;

            //Consultar el estado de la tabla de relaciones y proceder a guardar los cambios que se hayan producido
            ZenteToSet.PistasListasReproduccionDataTable tablaPistasListaRepBorradas = (ZenteToSet.PistasListasReproduccionDataTable)_tablaPistasListasReproduccion.GetChanges( DataRowState.Deleted );
            // GetChanges returns null when no row is in the requested state, which is why each
            // Update below is guarded by a null check.
            ZenteToSet.PistasListasReproduccionDataTable tablaPistasListaRepNuevas = (ZenteToSet.PistasListasReproduccionDataTable)_tablaPistasListasReproduccion.GetChanges( DataRowState.Added );
            ZenteToSet.ListasReproduccionDataTable tablaListasModificadas = (ZenteToSet.ListasReproduccionDataTable)_tablaListas.GetChanges( DataRowState.Modified );
            ZenteToSet.ListasReproduccionDataTable tablaListasNuevas = (ZenteToSet.ListasReproduccionDataTable)_tablaListas.GetChanges( DataRowState.Added );
            ZenteToSet.ListasReproduccionDataTable tablaListasBorradas = (ZenteToSet.ListasReproduccionDataTable)_tablaListas.GetChanges( DataRowState.Deleted );

            //aplicar cambios (Importar sólo si hay cambios), en el orden correcto (padres por últimos al borrar e insertar e importar y por el contrario la actualización)
            if ( tablaPistasListaRepNuevas != null ) pistasListasReproduccionTableAdapter.Update( tablaPistasListaRepNuevas );
            if ( tablaPistasListaRepBorradas != null ) pistasListasReproduccionTableAdapter.Update( tablaPistasListaRepBorradas );
            if ( tablaListasBorradas != null ) listasRepordccionTableAdapter.Update( tablaListasBorradas );
            if ( tablaListasNuevas != null ) listasRepordccionTableAdapter.Update( tablaListasNuevas );
            if ( tablaListasModificadas != null ) listasRepordccionTableAdapter.Update( tablaListasModificadas );
            // The Update calls work on copies returned by GetChanges, so the shared tables keep
            // their pending row states until these two calls clear them; if any Update throws,
            // these lines are skipped and the exception reaches RunWorkerCompleted as e.Error.
            _tablaPistasListasReproduccion.AcceptChanges();
            _tablaListas.AcceptChanges();
        }
        private void AsyncActualizarBD()
        {
            // The UI is locked on the UI thread before the worker starts; a new BackgroundWorker
            // is created for each save, and since it is started from the UI thread its completion
            // event comes back there, where controls may be touched.
            OnInicioAsyncActualizarBD();
            BackgroundWorker m_oBackgroundWorker = new BackgroundWorker();
            m_oBackgroundWorker.WorkerSupportsCancellation = false;
            m_oBackgroundWorker.WorkerReportsProgress = false;
            m_oBackgroundWorker.DoWork += new DoWorkEventHandler( BackgroundWorker_ActualizarBD_DoWork );
            m_oBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler( BackgroundWorker_ActualizarBD_RunWorkerCompleted );
            m_oBackgroundWorker.RunWorkerAsync();
        }
        private void OnInicioAsyncActualizarBD()
        {
            // Every button is disabled, the exit button included, and _actualizando blocks closing
            // so no second edit or save can start mid-save.
            _actualizando = true;
            _btNueva.Enabled = false;
            _btEditar.Enabled = false;
            _btBorrar.Enabled = false;
            _btExportarArchivo.Enabled = false;
            _btSalir.Enabled = false;

            // Cubrir la lista con el control dummy y hacer la animación de espera
            _lbDummy.Visible = true;
            // Brings the label above _lista so it covers the list while the animation runs.
            _lbDummy.BringToFront();
            _animacionEspera.SetWaiting( _lbDummy, true );
        }
        private void OnFinAsyncActualizarBD()
        {
            _actualizando = false;
            _btNueva.Enabled = true;
            // Edit and Delete are re-enabled regardless of selection; the handlers still check the
            // selection count before acting.
            _btEditar.Enabled = true;
            _btBorrar.Enabled = true;
            _btExportarArchivo.Enabled = true;
            _btSalir.Enabled = true;

            _lbDummy.Visible = false;
            _animacionEspera.SetWaiting( _lbDummy, false );
            CargarLista();
        }

        protected override void OnFormClosing( FormClosingEventArgs e )
        {
            // Any close attempt, including the window's close box, is cancelled while a save is
            // running.
            e.Cancel = _actualizando;
            base.OnFormClosing( e );
        }
        #region ICulturizable

        public virtual void CargarIdiomaActual()
        {
            AppResourceManager arm = new AppResourceManager();

            // Form-specific captions are read under one prefix and shared captions under another;
            // each BeginPrefix is closed by EndPrefix before the next one opens.
            arm.BeginPrefix( "ListaPLaylistFrm" );
            Text = arm.GetString( "text" );
            _btExportarArchivo.Text = arm.GetString( "_btExportarArchivo.Text" );
            arm.EndPrefix();

            arm.BeginPrefix( "common" );
            _btBorrar.Text = arm.GetString( "borrar" );
            _btSalir.Text = arm.GetString( "salir" );
            _btNueva.Text = arm.GetString( "nueva" );
            _btEditar.Text = arm.GetString( "editar" );
            _colNombre.Text = arm.GetString( "nombre" );
            _colNumeroPistas.Text = arm.GetString( "pistas" );
            _colDuracion.Text = arm.GetString( "duracion" );
            arm.EndPrefix();
        }
        #endregion

        #region Eventos

        protected void _btNueva_Click( object sender, EventArgs e )
        {
            // Abrir la ventana de edicion de la lista
            NuevaPlaylist();
        }
        protected void _btEditar_Click( object sender, EventArgs e )
        {
            // Acts only when a single item is selected; with several selected the click does
            // nothing.
            if ( _lista.SelectedItems.Count == 1 )
            {
                int idPlaylist = (int)_lista.SelectedItems[0].Tag;
                ListasReproduccionRow playlist = _tablaListas.FindByID( idPlaylist );
                EditarPlaylist( playlist );
            }
        }
        protected void _btBorrar_Click( object sender, EventArgs e )
        {
            if ( _lista.SelectedItems.Count == 1 )
            {
                int idPlaylist = (int)_lista.SelectedItems[0].Tag;
                ListasReproduccionRow playlist = _tablaListas.FindByID( idPlaylist );
                BorrarPlaylist( idPlaylist );
            }
        }
        protected void _btSalir_Click( object sender, EventArgs e )
        {
            Close();
        }
        protected void _btExportarArchivo_Click( object sender, EventArgs e )
        {
            // With several items selected, only the first one is exported.
            if ( _lista.SelectedItems.Count == 0 )
            {
                return;
            }
            AppResourceManager arm = new AppResourceManager();

            // Lansar la ventada para seleccionarle el destino al archivo
            int idPlaylist = (int)_lista.SelectedItems[0].Tag;
            ListasReproduccionRow playlist = _tablaListas.FindByID( idPlaylist );
            SaveFileDialog sfd = new SaveFileDialog();
            // The filter pairs the localized description with the *.m3u pattern.
            sfd.Filter = string.Format("{0}|*.m3u", arm.GetString( "ListaPlaylistFrm.SaveFileDialog.M3U.text" ));
            sfd.AddExtension = true;
            if ( sfd.ShowDialog( this ) == DialogResult.OK )
            {
                // Crear el archivo listing indexes con los datos de las listas de reproducción
                M3UFactory m3uFactory = new M3UFactory();
                PistasListasReproduccionRow[] pistas = playlist.GetPistasListasReproduccionRows();
                for ( int i = 0; i < pistas.Length; ++i )
                {
                    PistasListasReproduccionRow pista = pistas[i];
                    // With zero hours and minutes the span holds just the stored seconds; e.g. 245
                    // gives 00:04:05.
                    TimeSpan duracion = new TimeSpan(0, 0, Convert.ToInt32(pista.Duracion));
                    m3uFactory.Add( pista.Path, pista.Nombre, duracion );
                }
                // The file is written once, after every track has been added in the order the
                // relation returns them.
                m3uFactory.ToFile( sfd.FileName );
            }
        }
        protected void _lista_Click( object sender, EventArgs e )
        {
            OnSelectedPlaylistChanged();
        }
        protected void _lista_DoubleClick( object sender, EventArgs e )
        {
            // A double click with anything but exactly one selected item is ignored.
            if ( _lista.SelectedItems.Count != 1 )
            {
                return;
            }
            int idPlaylist = (int)_lista.SelectedItems[0].Tag;
            ListasReproduccionRow lista = _tablaListas.FindByID( idPlaylist );
            EditarPlaylist( lista );
        }
        /// <summary>
        /// Sets e.Cancel to reject a blank name or one another playlist already uses; a name equal
        /// to the original is accepted without a lookup.
        /// </summary>
        protected void EdicionPlaylist_ValidandoNombre( object sender, CancelEventArgs e )
        {
            EdicionPlaylistFrm edicionPlaylist = (EdicionPlaylistFrm)sender;
            String nombreLista = edicionPlaylist.NombreLista;
            if ( string.IsNullOrWhiteSpace( nombreLista ) == false )
            {
                if ( nombreLista != edicionPlaylist.NombreListaOriginal )
                {
                    // Validar si el nombre elegido no está ya en la tabla de listas de reproducción
                    String nombreOriginal = edicionPlaylist.NombreListaOriginal ?? "";
                    // Single quotes are doubled so names containing them still form a valid Select
                    // filter, e.g. Rock 'n' Roll becomes nombre='Rock ''n'' Roll'; the second
                    // condition excludes the row that still holds the original name, which is
                    // empty for a new playlist.
                    e.Cancel = _tablaListas.Select( string.Format("nombre='{0}' AND nombre<>'{1}'", nombreLista.Replace( "'", "''" ), nombreOriginal.Replace( "'", "''" )) ).Length != 0;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }
        protected void BackgroundWorker_ActualizarBD_DoWork( object sender, DoWorkEventArgs e )
        {
            // Runs on a worker thread; any exception thrown here is handed to RunWorkerCompleted
            // as e.Error.
            ActualizarBD();
        }
        protected void BackgroundWorker_ActualizarBD_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            // The UI is restored and the list reloaded before any error is shown, so a failed save
            // still unlocks the form.
            OnFinAsyncActualizarBD();
            if ( e.Error != null )
            {
                MessageBox.Show( this, e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }
        #endregion
    }
}
