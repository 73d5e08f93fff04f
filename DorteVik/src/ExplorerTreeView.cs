using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Control TreeView que funciona igual que el explorador de archivos de Windows
    /// </summary>
    public class ExplorerTreeView : TreeView, IMensajeable
    {
        #region Eventos
        /// <summary>
        /// Cancela el agregado de archivos al treeview en base a su ruta completa
        /// </summary>
        public event CancelFileNodeEventHandler AddingFileNode;

        /// <summary>
        /// Se produce cuando el usuario extrae un dispositivo CD ó DVD, usb, de almacenamiento externo
        /// </summary>
        public event DriveEventHandler DriveExtracted;
        #endregion Eventos

        #region Constructores
        /// <summary>
        /// Crea el control mostrando carpetas y archivos
        /// </summary>
        public ExplorerTreeView()
        {
            _verArchivos = true;
            Init();
        }//Fin de public ExplorerTreeView()

        /// <summary>
        /// Crea el control indicando si solo se muestran las carpetas
        /// </summary>
        /// <param name="soloCarpetas">True si solo deben mostrarse las carpetas</param>
        public ExplorerTreeView(bool soloCarpetas)
        {
            _verArchivos = !soloCarpetas;
            Init();
        }//Fin de public ExplorerTreeView(bool soloCarpetas)
        #endregion Constructores

        #region Propiedades de winform
        /// <summary>
        /// Evento que salta cuando el control recibe un mensaje de windows
        /// </summary>
        /// <param name="m">mensaje</param>
        public virtual void EnviaMensaje(ref Message m)
        {
            if (!DesignMode && m.Msg == WM_DEVICECHANGE)
            {
                switch (m.WParam.ToInt32())
                {
                    case DBT_DEVICEARRIVAL:
                        OnUSBInsertado();
                        break;
                    case DBT_DEVICEQUERYREMOVE:
                    case DBT_DEVICEREMOVECOMPLETE:
                        OnUSBExtraido();
                        break;
                }//Fin de switch (m.WParam.ToInt32())
            }//Fin de if (m.Msg == WM_DEVICECHANGE)
        }//Fin de public virtual void EnviaMensaje(ref Message m)
        #endregion Propiedades de winform

        #region Miembros privados
        private const int WM_DEVICECHANGE = 0x219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEQUERYREMOVE = 0x8001;
        private const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;
        private const int DBT_DEVICEREMOVEPENDING = 0x8003;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        //Iconos para los nodos especiales en winxp
        private const int WINXP_ICONO_ESCRITORIO = 34;
        private const int WINXP_ICONO_MISDOC = 126;

        //Iconos para los nodos especiales en windows 7
        private const int WIN7_ICONO_ESCRITORIO = 34;
        private const int WIN7_ICONO_MISDOC = 126;
        private const int WIN7_ICONO_MISIMAGENES = 127;
        private const int WIN7_ICONO_MIMUSICA = 128;
        private const int WIN7_ICONO_USUARIO = 160;

        private const int WINXP_ICONO_CARPETA_CERRADA = 3;
        private const int WINXP_ICONO_ARCHIVO = 0;

        //Claves de imagenes para el lisview
        private const string IK_ESCRITORIO = "_desktop_";
        private const string IK_MISDOCUMENTOS = "_mydocuments_";
        private const string IK_CARPETA = "_folder_";
        private const string IK_ARCHIVO = "_default_file_";
        private const string IK_MIMUSICA = "_mymusic_";
        private const string IK_MISIMAGENES = "_misimagenes_";
        private const string IK_USUARIO = "_usuario_";

        private FileTreeNode _archivoSeleccionado;
        private FormDetector _detectorDispositivos;
        private DirTreeNode _directorioSeleccionado;
        private bool _esWinVista7;
        private string[] _extensiones;//Cadena de filtro para los archivos mostrados

        private static Dictionary<string, string> _tablaClavesImagen;
        private Dictionary<string, DirTreeNode> _tablaUnidades;
        private VirtualFileTreeNode[] _tablaVirtual;

        private bool _verArchivos;//Para saber si se muestran archivos o no

        /// <summary>
        /// Builds a file node whose icon is the custom "_filtro_&lt;ext&gt;_" image when the
        /// extension is in the filter and an image was registered for it; otherwise it falls back
        /// to the default file icon.
        /// </summary>
        private FileTreeNode CrearArchivo(string path)
        {
            FileTreeNode ftn = new FileTreeNode();
            ftn.Text = Path.GetFileName(path);

            char[] chars = { '.' };
            string ext = Path.GetExtension(path).TrimStart(chars);

            for (int i = _extensiones.Length - 1; i >= 0; i--)
            {
                if (string.Compare(_extensiones[i], ext, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    // A filtered extension with no registered image breaks out of the loop and
                    // uses the default file icon instead of pointing at a missing key.
                    if (ImageList.Images[String.Format("_filtro_{0}_", ext.ToLower())] == null)
                        break;

                    ftn.SelectedImageKey = String.Format("_filtro_{0}_", ext.ToLower());
                    ftn.ImageKey = String.Format("_filtro_{0}_", ext.ToLower());
                    return ftn;
                }//Fin de if
            }//Fin de for (int i = _extensiones.Length - 1; i >= 0; i--)

            ftn.SelectedImageKey = IK_ARCHIVO;
            ftn.ImageKey = IK_ARCHIVO;
            return ftn;
        }//Fin de private FileTreeNode CrearArchivo(string path)

        private DirTreeNode CrearDirectorio(string path)
        {
            DirTreeNode dtn = new DirTreeNode(path);
            dtn.SelectedImageKey = IK_CARPETA;
            dtn.ImageKey = IK_CARPETA;

            return dtn;
        }//Fin de private DirTreeNode CrearDirectorio(string path)

        /// <summary>
        /// With an empty filter every file passes unchanged. Otherwise the result keeps only files
        /// whose extension (without the dot, case-insensitive) matches a filter entry, in reverse
        /// order of the input.
        /// </summary>
        private string[] FiltrarArchivos(string[] archivos)
        {
            if (_extensiones.Length == 0) return archivos;
            List<string> lstArchivos = new List<string>();

            for (int i = archivos.Length - 1; i >= 0; i--)
            {
                char[] chars = { '.' };
                string ext = Path.GetExtension(archivos[i]).TrimStart(chars);

                for (int j = _extensiones.Length - 1; j >= 0; j--)
                {
                    if (string.Compare(ext, _extensiones[j], StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        lstArchivos.Add(archivos[i]);
                        break;
                    }//Fin de if
                }//Fin de for (int j = _extensiones.Length - 1; j >= 0; j--)
            }//Fin de for (int i = archivos.Length - 1; i >= 0; i--)

            return lstArchivos.ToArray();
        }//Fin de private string[] FiltrarArchivos(string[] archivos)

        private void Init()
        {
            // In the designer no icons, drives or detector form are created, so the control stays
            // empty at design time.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            ShowPlusMinus = true;

            string osVersion = Utiles.GetOSVersion();
            // Only "7" and "Vista" select the user-folder layout; any other version string gets
            // the single Documents node.
            _esWinVista7 = osVersion == "7" || osVersion == "Vista";

            //Instanciando los imagenes de la lista
            ImageList = new ImageList();
            ImageList.ColorDepth = ColorDepth.Depth32Bit;
            ImageList.Images.Add(IK_ESCRITORIO, Interop.GetShell32Icon(WIN7_ICONO_ESCRITORIO));
            ImageList.Images.Add(IK_MISDOCUMENTOS, Interop.GetShell32Icon(WIN7_ICONO_MISDOC));
            ImageList.Images.Add(IK_CARPETA, Interop.GetShell32Icon(WINXP_ICONO_CARPETA_CERRADA));
            ImageList.Images.Add(IK_ARCHIVO, Interop.GetShell32Icon(WINXP_ICONO_ARCHIVO));
            ImageList.Images.Add(IK_MISIMAGENES, Interop.GetShell32Icon(WIN7_ICONO_MISIMAGENES));
            ImageList.Images.Add(IK_MIMUSICA, Interop.GetShell32Icon(WIN7_ICONO_MIMUSICA));
            ImageList.Images.Add(IK_USUARIO, Interop.GetShell32Icon(WIN7_ICONO_USUARIO));

            // The table is static and filled once per process, shared by every instance; it maps
            // special folder paths to icon keys applied when their parent is expanded.
            if (_tablaClavesImagen == null)
            {
                _tablaClavesImagen = new Dictionary<string, string>()
                {
                    { Environment.GetFolderPath(Environment.SpecialFolder.Personal), IK_MISDOCUMENTOS},
                    { Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), IK_MISIMAGENES},
                    { Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), IK_MIMUSICA}
                };
            }

            SuspendLayout();
            // These must be set before any node is filled, because CrearArchivo, FiltrarArchivos
            // and LlenarNodo read them without null checks.
            _extensiones = new string[0];
            _tablaUnidades = new Dictionary<string, DirTreeNode>();
            _tablaVirtual = new VirtualFileTreeNode[0];

            //Inicializando los nodos especiales
            if (_esWinVista7)
                InitNodosVista7();
            else
                InitNodosWinXp();
        
            //Inicializando el nodo escritorio
            SpecialDirTreeNode escritorio = new SpecialDirTreeNode(new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)).FullName);
            escritorio.SelectedImageKey = IK_ESCRITORIO;
            escritorio.ImageKey = IK_ESCRITORIO;
            // The "dummy" child makes the plus sign show up before the folder is read;
            // EsNodoDirectorioVacio and OnBeforeExpand rely on this exact text.
            escritorio.Nodes.Add("dummy");
            Nodes.Add(escritorio);

            //Repetir la encuesta de unidades, para agregar las demas carpetas
            DriveInfo[] unidades = DriveInfo.GetDrives();
            for (int i = 0; i < unidades.Length; i++)
            {
                // Drives that are not ready, such as an empty optical drive, are left out and are
                // picked up later by OnUSBInsertado.
                if (unidades[i].IsReady)
                {
                    DirTreeNode ndir = CrearDirectorio(unidades[i].Name);//Poner como nombre la raiz: Ej (C:)
                    // Keyed by the drive root name, for example "C:\"; OnUSBExtraido and
                    // OnUSBInsertado compare against DriveInfo.Name in this same form.
                    _tablaUnidades.Add(unidades[i].Name, ndir);
                    Nodes.Add(ndir);
                    ndir.Nodes.Add("dummy");
                }//Fin de if
            }//Fin de for (int i = 0; i < unidades.Length; i++)

            ResumeLayout(false);

            // A hidden form receives WM_DEVICECHANGE and forwards it to EnviaMensaje; without it
            // drive changes are never noticed.
            _detectorDispositivos = new FormDetector(this);
            _detectorDispositivos.Show();
        }//Fin de private void Init()

        private void InitNodosVista7()
        {
            // The child folders are built from USERPROFILE plus fixed English folder names, not
            // from the shell's known-folder paths.
            string userFolder = Environment.GetEnvironmentVariable("USERPROFILE");
            //Nodo principal que no contiene directorios (void)
            VoidDirTreeNode raizUsuario = new VoidDirTreeNode(Environment.UserName);
            raizUsuario.SelectedImageKey = IK_USUARIO;
            raizUsuario.ImageKey = IK_USUARIO;
            Nodes.Add(raizUsuario);

            //Nodos especiales
            SpecialDirTreeNode misDocumentos = new SpecialDirTreeNode(new DirectoryInfo(Path.Combine(userFolder, "Documents")).FullName);
            misDocumentos.SelectedImageKey = IK_MISDOCUMENTOS;
            misDocumentos.ImageKey = IK_MISDOCUMENTOS;
            misDocumentos.Nodes.Add("dummy");

            SpecialDirTreeNode misImagenes = new SpecialDirTreeNode(new DirectoryInfo(Path.Combine(userFolder, "Pictures")).FullName);
            misImagenes.SelectedImageKey = IK_MISIMAGENES;
            misImagenes.ImageKey = IK_MISIMAGENES;
            misImagenes.Nodes.Add("dummy");

            SpecialDirTreeNode miMusica = new SpecialDirTreeNode(new DirectoryInfo(Path.Combine(userFolder, "Music")).FullName);
            miMusica.SelectedImageKey = IK_MIMUSICA;
            miMusica.ImageKey = IK_MIMUSICA;
            miMusica.Nodes.Add("dummy");

            SpecialDirTreeNode downloads = new SpecialDirTreeNode(new DirectoryInfo(Path.Combine(userFolder, "Downloads")).FullName);
            // Downloads reuses the pictures icon because no separate downloads image key is
            // registered.
            downloads.SelectedImageKey = IK_MISIMAGENES;
            downloads.ImageKey = IK_MISIMAGENES;
            downloads.Nodes.Add("dummy");

            raizUsuario.Nodes.Add(misDocumentos);
            raizUsuario.Nodes.Add(misImagenes);
            raizUsuario.Nodes.Add(miMusica);
            raizUsuario.Nodes.Add(downloads);
        }

        private void InitNodosWinXp()
        {
            SpecialDirTreeNode misDocumentos = new SpecialDirTreeNode(new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).FullName);
            misDocumentos.SelectedImageKey = IK_MISDOCUMENTOS;
            misDocumentos.ImageKey = IK_MISDOCUMENTOS;
            misDocumentos.Nodes.Add("dummy");
            Nodes.Add(misDocumentos);
        }

        protected void OnAddingFileNode(CancelFileNodeEventArgs e)
        {
            if (AddingFileNode != null)
                AddingFileNode.Invoke(this, e);
        }//Fin de protected void OnAddingFileNode(CancelFileNodeEventArgs e)

        /// <summary>
        /// The filter is a '|'-separated list of extensions without dots, for example "txt | PDF"
        /// becomes {"txt", "PDF"}. Empty entries are dropped and spaces trimmed, and any invalid
        /// path character rejects the whole string, leaving the previous filter in place.
        /// </summary>
        private void OnCambioFiltro(string cadena)
        {
            char[] chars = Path.GetInvalidPathChars();
            string[] filtros = cadena.Split(new char[] { '|' },StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < filtros.Length; i++)
            {
                filtros[i] = filtros[i].Trim();
                if (filtros[i].IndexOfAny(chars) >= 0)
                    throw new ArgumentException("Alguna de las extensiones tenian caracteres no válidos");
            }//Fin de for (int i = 0; i < filtros.Length; i++)

            _extensiones = filtros;//Asignando los filtros almacenados
        }//Fin de private void OnCambioFiltro(string cadena)

        /// <summary>
        /// Abre el nodo primario y selecciona el nodo con la ruta especificada
        /// </summary>
        /// <param name="nodoBase"></param>
        /// <param name="ruta"></param>
        /// <returns></returns>
        public bool AbrirNodo(DirTreeNode nodoBase, string ruta)
        {
            // An unread node still holds only the dummy child, so its real children must be loaded
            // before they can be searched.
            if (EsNodoDirectorioVacio(nodoBase))
            {
                LlenarNodo(nodoBase);
                nodoBase.Expand();

                SelectedNode = nodoBase;
                OnNodoSeleccionadoCambio();
            }//Fin de if (EsNodoDirectorioVacio(nodoBase))

            TreeNodeCollection nodos = nodoBase.Nodes;

            for (int i = 0; i < nodos.Count; i++)
            {
                try 
                {
                    IEnrutable ienr = (IEnrutable)nodos[i];
                    string ienrPath = ienr.GetPathCompleto();

                    // The prefix must end at a folder boundary, so "C:\Data2" does not match a
                    // child "C:\Data".
                    if (ruta.StartsWith(ienrPath) && (ruta.Length == ienrPath.Length || ienrPath.EndsWith(Path.DirectorySeparatorChar.ToString()) || ruta[ienrPath.Length] == Path.DirectorySeparatorChar))//Si la ruta del nodo esta dentro del path buscado
                    {
                        if (string.Compare(ruta, ienrPath) == 0)//Si los paths son iguales, selecciono el nodo
                        {
                            TreeNode tnode = (TreeNode)ienr;
                            SelectedNode = tnode;
                            OnNodoSeleccionadoCambio();
                            return true;
                        }//Fin de if (string.Compare(ruta, ienrPath) == 0)
                        else //Si no, es un directorio anterior, sigo buscando dentro
                        {
                            DirTreeNode dtreenode = (DirTreeNode)ienr;
                            return AbrirNodo(dtreenode, ruta);
                        }//Fin de else
                    }//Fin de if(ruta.StartsWith(ienrPath))
                }//Fin de try
                catch(InvalidCastException)
                { }//Fin de catch(InvalidCastException)
            }//Fin de for (int i = 0; i < nodos.Count; i++)
            return false;
        }//Fin de public bool AbrirNodo(DirTreeNode nodoBase, string ruta)

        /// <summary>
        /// Quita del arbol de archivos, el archivo virtual indicado por su ruta completa
        /// </summary>
        /// <param name="pathCompleto">ruta completa del nodo de archivo a eliminar</param>
        public void EliminarArchivoVirtual(string pathCompleto)
        {
            for (int i = _tablaVirtual.Length - 1; i >= 0; i--)
            {
                string ruta = _tablaVirtual[i].GetPathCompleto();

                if (pathCompleto.CompareTo(ruta) == 0)
                {
                    List<VirtualFileTreeNode> listaNodos = new List<VirtualFileTreeNode>(_tablaVirtual);
                    listaNodos.RemoveAt(i);
                    _tablaVirtual = listaNodos.ToArray();

                    string parentPath = Directory.GetParent(pathCompleto).FullName;

                    //Reasignar los nodos muestra en las carpetas padres
                    for (int j = Nodes.Count - 1; j >= 0; j--)
                    {
                        // The cast assumes every root is a DirTreeNode; a root of another type
                        // throws InvalidCastException here.
                        DirTreeNode[] tdn_mostradas = NodosPorDirectorio((DirTreeNode)Nodes[j], parentPath);

                        for (int k = tdn_mostradas.Length - 1; k >= 0; k--)
                        {
                            LlenarNodo(tdn_mostradas[k]);
                        }
                    }//Fin de for (int j = Nodes.Count - 1; j >= 0; j--)

                    return; //Elimino solo el primero y listo
                }
            }//Fin de for (int i = _tablaVirtual.Length - 1; i >= 0; i--)
        }//Fin de public void EliminarArchivoVirtual(string pathCompleto)

        public bool EsNodoDirectorioVacio(DirTreeNode dtn)
        {
            // A folder counts as unread only when its single child is the placeholder; a folder
            // truly holding one entry named "dummy" reads the same way.
            if (dtn.Nodes.Count == 1 && dtn.Nodes[0].Text == "dummy")
                return true;
            return false;
        }

        /// <summary>
        /// Obtiene la ruta completa del nodo de archivo seleccionado acutalmente
        /// </summary>
        /// <returns></returns>
        public string GetPathCompletoSeleccionado()
        {
            FileTreeNode ftn = _archivoSeleccionado;
            if (ftn != null)
                return ftn.GetPathCompleto();
            else if (_directorioSeleccionado == null)
            {
                return string.Empty;
            }//Fin de if
            else if (_directorioSeleccionado.GetType() == typeof(DirTreeNode))
                return ((DirTreeNode)_directorioSeleccionado).GetPathCompleto();
            else
                return ((SpecialDirTreeNode)_directorioSeleccionado).GetPathCompleto();
        }//Fin de public string GetPathCompletoSeleccionado()

        /// <summary>
        /// Agrega un icono perteneciente a un tipo de archivo, con sus extensiones.
        /// </summary>
        /// <param name="ext">Extensión del archivo, sin punto</param>
        /// <param name="ico">Icono del tipo de archivo a mostrar</param>
        /// <returns>True si el archivo fue agregado correctamente, False si se 
        /// dio un error al intentar agregar este archivo</returns>
        public bool ImagenExtension(string ext, Icon ico)
        {
            bool estado = false;
            for (int i = _extensiones.Length - 1; i >= 0; i--)
            {
                if (String.Compare(_extensiones[i], ext, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    estado = true;
                    ImageList.Images.Add(String.Format("_filtro_{0}_", ext.ToLower()), ico);
                    return estado;
                }//Fin de if
            }//Fin de for(int i = _extensiones.Length-1; i >= 0; i --)
            return estado;
        }//Fin de public bool ImagenExtension(string ext, Icon ico)

        /// <summary>
        /// Agrega un icono perteneciente a un tipo de archivo, con sus extensiones.
        /// </summary>
        /// <param name="ext">Extensión del archivo, sin punto</param>
        /// <param name="img">Imagen del tipo de archivo a mostrar</param>
        /// <returns>True si el archivo fue agregado correctamente, False si se 
        /// dio un error al intentar agregar este archivo</returns>
        public bool ImagenExtension(string ext, Image img)
        {
            bool estado = false;
            for (int i = _extensiones.Length - 1; i >= 0; i--)
            {
                if (String.Compare(_extensiones[i], ext, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    estado = true;
                    // Unlike the Icon overload, an existing image for the extension is kept and
                    // the new one ignored.
                    if (ImageList.Images[String.Format("_filtro_{0}_", ext.ToLower())] == null)
                    {
                        ImageList.Images.Add(String.Format("_filtro_{0}_", ext.ToLower()), img);
                    }//Fin de if
                    return estado;
                }//Fin de if
            }//Fin de for(int i = _extensiones.Length-1; i >= 0; i --)
            return estado;
        }//Fin de public bool ImagenExtension(string ext, Image img)

        /// <summary>
        /// Agrega un icono virtual perteneciente a un tipo de archivo, con sus extensiones.
        /// </summary>
        /// <param name="ext">Extensión del archivo, sin punto</param>
        /// <param name="img">Imagen del tipo de archivo a mostrar</param>
        /// <returns>True si el archivo fue agregado correctamente, False si se 
        /// dio un error al intentar agregar este archivo</returns>
        public bool ImagenExtensionVirtual(string ext, Image img)
        {
            bool estado = false;
            for (int i = _extensiones.Length - 1; i >= 0; i--)
            {
                if (string.Compare(_extensiones[i], ext, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    estado = true;
                    ImageList.Images.Add(string.Format("_filtro_virtual_{0}_", ext.ToLower()), img);
                    return estado;
                }//Fin de if
            }//Fin de for (int i = _extensiones.Length - 1; i >= 0; i--)
            return estado;
        }

        /// <summary>
        /// Inserta el archivo virtual en el escritorio y en misdocuentos, perosolo si se estan mostrando los archivos
        /// </summary>
        /// <param name="pathCompleto">Ruta del archivo virtual en el escritorio</param>
        public void InsertarArchivoVirtual(string pathCompleto)
        {
            VirtualFileTreeNode vftnode = new VirtualFileTreeNode(pathCompleto);

            char[] chars = { '.' };
            string ext = Path.GetExtension(pathCompleto).Trim(chars);

            // The image key must have been registered through ImagenExtensionVirtual; otherwise
            // the node has no image.
            vftnode.SelectedImageKey = String.Format("_filtro_virtual_{0}_", ext.ToLower());
            vftnode.ImageKey = String.Format("_filtro_virtual_{0}_", ext.ToLower());

            List<VirtualFileTreeNode> listaNodos = new List<VirtualFileTreeNode>(_tablaVirtual);
            listaNodos.Add(vftnode);
            _tablaVirtual = listaNodos.ToArray();

            string parentPath = Directory.GetParent(pathCompleto).FullName;

            //Reasignar los nodos muestra en las carpetas padres
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                DirTreeNode[] tdn_mostradas = NodosPorDirectorio((DirTreeNode)Nodes[i], parentPath);

                for (int j = tdn_mostradas.Length - 1; j >= 0; j--)
                {
                    tdn_mostradas[j].Nodes.Add((TreeNode)vftnode.Clone());
                }
            }//Fin de for (int i = Nodes.Count - 1; i >= 0; i--)
        }//Fin de public void InsertarArchivoVirtual(string pathCompleto)

        /// <summary>
        /// Rebuilds a folder node's children: visible subfolders, then filtered visible files that
        /// AddingFileNode did not cancel, then virtual files whose parent folder equals this path
        /// exactly.
        /// </summary>
        private void LlenarNodo(DirTreeNode nodo)
        {
            //Ruta virtual del nodo dado
            string rutaDelNodo = nodo.GetPathCompleto();
            DirectoryInfo diRutaDelNodo = new DirectoryInfo(rutaDelNodo);
            
            BeginUpdate();

            try
            {
                // Children are cleared first, so an IOException or access error part way leaves
                // the node with only what was added before it.
                nodo.Nodes.Clear();//Limpio los nodos del arbol

                //Directorios
                String[] dirs = Directory.GetDirectories(rutaDelNodo);
                for (int i = 0; i < dirs.Length; i++)//Agrego los directorios al arbol
                {
                    DirectoryInfo dirinfo = new DirectoryInfo(dirs[i]);
                    if ((dirinfo.Attributes & FileAttributes.Hidden) == 0)
                    {
                        DirTreeNode dtn = CrearDirectorio(dirinfo.FullName);
                        int subDirCount = 0;

                        // Subfolders that cannot be read get a count of 0 and so show no expand
                        // sign.
                        try { subDirCount = Directory.GetDirectories(dirinfo.FullName).Length; }
                        catch (Exception) { };

                        if (_verArchivos)
                            try { subDirCount = Directory.GetFiles(dirinfo.FullName).Length + subDirCount; }
                            catch (Exception) { };

                        // The dummy only marks that content may exist; the real children are read
                        // when the folder is expanded.
                        if (subDirCount > 0)
                        { dtn.Nodes.Add("dummy"); }

                        nodo.Nodes.Add(dtn);//Agrego el directorio al nodo
                    } //Fin de if ((dirinfo.Attr....
                }//Fin de for (int i = 0; i < dirs.Length; i++)

                //Archivos
                if (_verArchivos)
                {
                    String[] files = FiltrarArchivos(Directory.GetFiles(rutaDelNodo));//Filtrando los archivos
                    for (int i = 0; i < files.Length; i++)
                    {
                        FileInfo fileinfo = new FileInfo(files[i]);
                        if ((fileinfo.Attributes & FileAttributes.Hidden) == 0)
                        {
                            FileTreeNode ftn = CrearArchivo(fileinfo.FullName);
                            CancelFileNodeEventArgs e = new CancelFileNodeEventArgs(ftn, fileinfo.FullName);
                            OnAddingFileNode(e);//Me fijo si tengo que eliminar el archivo
                            if(!e.Cancel)//Si no hay q cancelar el agregado, lo agrego
                                nodo.Nodes.Add(ftn);//Agrego el archivo al nodo
                        }
                    }//Fin de for (int i = 0; i < files.Length; i++)
                }//Fin de if(_verArchivos)

                //Agregando archivos virtuales que apuntan al directorio actual
                for (int i = _tablaVirtual.Length - 1; i >= 0; i--)
                {
                    // Matching is by exact, case-sensitive string equality with the parent
                    // folder's full path.
                    string dir = System.IO.Directory.GetParent(_tablaVirtual[i].GetPathCompleto()).FullName;
                    if (rutaDelNodo.CompareTo(dir) == 0)
                        nodo.Nodes.Add((TreeNode)_tablaVirtual[i].Clone());
                }//Fin de for (int i = _tablaVirtual.Length - 1; i >= 0; i--)
            }//Fin de try
            catch (IOException) 
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // EndUpdate runs only after the two caught exception types; any other exception skips
            // it and leaves the tree with drawing suspended.
            EndUpdate();
        }//Fin de private void LlenarNodo(DirTreeNode nodo)

        /// <summary>
        /// Obtiene un array con los nodo visibles que representan el directorio pathCompleto, siempre y cuando el nodo padre este expandido
        /// </summary>
        /// <param name="padre">nodo que se fija si contiene el path, y siempre y cuando este expandido</param>
        /// <param name="pathCompleto">path que esta buscando</param>
        /// <returns></returns>
        private DirTreeNode[] NodosPorDirectorio(DirTreeNode padre, string pathCompleto)
        {
            DirTreeNode[] lstNodos = new DirTreeNode[0];
            bool contiene = pathCompleto.StartsWith(padre.GetPathCompleto());

            if (padre.GetPathCompleto().CompareTo(pathCompleto) == 0)
                return new DirTreeNode[] { padre };
            else if (!contiene)
                return new DirTreeNode[0];
            else if (!padre.IsExpanded) //Devuelve 0 hijos si no esta expandido el directorio y no es el que se busca
                return new DirTreeNode[0];
            else
            {
                //Recorro todos los hijos para ver si esta visible lo que busco
                for (int i = padre.Nodes.Count - 1; i >= 0; i--)
                {
                    DirTreeNode child = padre.Nodes[i] as DirTreeNode;
                    if (child != null)
                    {
                        DirTreeNode[] hijos = NodosPorDirectorio(child, pathCompleto);

                        //Agregando los hijos al array
                        Array.Resize<DirTreeNode>(ref lstNodos, hijos.Length + lstNodos.Length);
                        Array.Copy(hijos, lstNodos, hijos.Length);
                    }//Fin de if (child != null)
                }//Fin de for (int i = padre.Nodes.Count - 1; i >= 0; i--)
            }//Fin de else

            return lstNodos;
        }//Fin de private DirTreeNode[] NodosPorDirectorio(DirTreeNode padre, string pathCompleto)

        /// <summary>
        /// Each expand rereads the folder from disk, so the children always reflect the folder as
        /// it is now.
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            try
            {
                DirTreeNode dtn = e.Node as DirTreeNode;
                if (dtn != null && !(e.Node is VoidDirTreeNode))
                {
                    LlenarNodo(dtn);

                    TreeNodeCollection nc = e.Node.Nodes;
                    for (int i = nc.Count - 1; i >= 0; i--)
                    {
                        DirTreeNode cindex = nc[i] as DirTreeNode;
                        // Special user folders found inside an expanded folder get their own icon
                        // from the static table.
                        if (cindex != null && _tablaClavesImagen.ContainsKey(cindex.GetPathCompleto()))
                        {
                            string imgClave = _tablaClavesImagen[cindex.GetPathCompleto()];
                            if (!string.IsNullOrEmpty(imgClave))
                            {
                                cindex.SelectedImageKey = imgClave;
                                cindex.ImageKey = imgClave;
                            }
                        }
                    }
                }//Fin de if (dtn != null)
            }//Fin de try
            catch (Exception)
            {}//Fin de catch (Exception)
        }//Fin de protected override void OnBeforeExpand(TreeViewCancelEventArgs e)

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if(e.Node != null)
            {
                SelectedNode = e.Node;
                OnNodoSeleccionadoCambio();
            }//Fin de if(e.Node != null)

            base.OnNodeMouseClick(e);
        }//Fin de protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)

        private void OnNodoSeleccionadoCambio()
        {
            if (SelectedNode != null)
                try
                {
                    // The checks use exact types, so subclasses such as VirtualFileTreeNode or
                    // VoidDirTreeNode clear the selected folder instead of matching.
                    if(SelectedNode.GetType() == typeof(FileTreeNode))
                    {
                        // The selected file is cleared when a folder is picked later.
                        _archivoSeleccionado = (FileTreeNode)SelectedNode;
                        _directorioSeleccionado = (DirTreeNode)SelectedNode.Parent;
                    }//Fin de if(SelectedNode.GetType() == typeof(FileTreeNode))
                    else if(SelectedNode.GetType() == typeof(DirTreeNode))
                    {
                        _archivoSeleccionado = null;
                        _directorioSeleccionado = (DirTreeNode)SelectedNode;
                    }//Fin de if(SelectedNode.GetType() == typeof(DirTreeNode))
                    else if(SelectedNode.GetType() == typeof(SpecialDirTreeNode))
                    {
                        _archivoSeleccionado = null;
                        _directorioSeleccionado = (DirTreeNode)SelectedNode;
                    }//Fin de if(SelectedNode.GetType() == typeof(SpecialDirTreeNode))
                    else
                        _directorioSeleccionado = null;
                }//Fin de try
                catch(InvalidCastException)
                {
                }//Fin de catch
        }//Fin de private void OnNodoSeleccionadoCambio()

        /// <summary>
        /// Se ejecuta cuando el control detectó que un USB fue extraido del sistema
        /// </summary>
        private void OnUSBExtraido()
        {
            List<string> lstUnidadesNoActivas = new List<string>(_tablaUnidades.Keys);
            List<string> lstUnidadesAEliminar = new List<string>();
            DriveInfo[] unidades = DriveInfo.GetDrives();

            //Loop de lstUnidades no activas, para quitar las que SI estan activas
            for (int i = lstUnidadesNoActivas.Count - 1; i >= 0; i--)
            {
                bool encontrado = false;
                for (int j = unidades.Length - 1; j >= 0 && !encontrado; j--)
                {
                    encontrado = unidades[j].Name == lstUnidadesNoActivas[i] && unidades[j].IsReady;
                }//Fin de for

                if (!encontrado)
                {
                    lstUnidadesAEliminar.Add(lstUnidadesNoActivas[i]);
                }//Fin de if
            }//Fin de for (int i = lstUnidadesNoActivas.Count - 1; i >= 0; i--)

            BeginUpdate();
            for (int i = lstUnidadesAEliminar.Count - 1; i >= 0; i--)
            {
                DirTreeNode dtn = _tablaUnidades[lstUnidadesAEliminar[i]];
                // The node is removed from the tree before the event is raised, so handlers see
                // the tree without that drive.
                Nodes.Remove(dtn);
                OnDriveExtracted(new DriveEventArgs(dtn.GetPathCompleto()));
                _tablaUnidades.Remove(lstUnidadesAEliminar[i]);
            }
            EndUpdate();
        }//Fin de private void OnUSBExtraido()

        /// <summary>
        /// Se produce cuando el usuario extrae un dispositivo CD ó DVD, usb, de almacenamiento externo
        /// </summary>
        /// <param name="e">informacion del evento</param>
        private void OnDriveExtracted(DriveEventArgs e)
        {
            if (DriveExtracted != null)
                DriveExtracted.Invoke(this, e);
        }//Fin de private void OnDriveExtracted(DriveEventArgs e)

        /// <summary>
        /// Controla la insercion de nuevos dispositivos cd/dvd
        /// </summary>
        private void OnUSBInsertado()
        {
            DriveInfo[] unidades = DriveInfo.GetDrives();
           //Repetir la encuesta de unidades, para agregar las demas carpetas
            for (int i = 0; i < unidades.Length; i++)
            {
                // Drives already known are skipped, so repeated arrival messages do not add
                // duplicate nodes.
                if (!_tablaUnidades.ContainsKey(unidades[i].Name) && unidades[i].IsReady)
                {
                    DirTreeNode ndir = CrearDirectorio(unidades[i].Name);//Poner como nombre la raiz: Ej (C:)
                    _tablaUnidades.Add(unidades[i].Name, ndir);
                    Nodes.Add(ndir);
                    // Unlike Init, the dummy is added only when the root has entries. This read
                    // can throw for an unreadable root, and the exception is not caught here.
                    if (Directory.GetFileSystemEntries(ndir.GetPathCompleto()).Length > 0)
                        ndir.Nodes.Add("dummy");
                }//Fin de if
            }//Fin de for (int i = 0; i < unidades.Length; i++)
        }//Fin de private void OnUSBInsertado()        

        /// <summary>
        /// Modifica el nodo seleccionado con la ruta dada
        /// </summary>
        /// <param name="ruta">Ruta nueva a seleccionar</param>
        /// <returns>True Si el nodo pudo ser seleccionado correctamente,
        /// False si hubo un fallo y tuvo que abortar la operación.</returns>
        public bool SetPathCompletoSeleccionado(string ruta)
        {
            bool seleccionar = false;

            if (Path.IsPathRooted(ruta))
            {
                if (File.Exists(ruta))
                {
                    // An existing file is selected only when it passes the filter; with an empty
                    // filter every existing file passes.
                    if (FiltrarArchivos(new string[] { ruta }).Length == 1) //Si tiene algun filtro
                        seleccionar = true;
                }//EndIf
                else if (Directory.Exists(ruta))
                {
                    // An existing folder is searched for; a path that does not exist leaves
                    // seleccionar false, so the method returns false.
                    seleccionar = true;
                }
            }//Fin de if

            if (seleccionar)
            {
                for (int i = 0; i < Nodes.Count; i++)
                {
                    // The cast throws if a root is not a DirTreeNode, such as the VoidDirTreeNode
                    // added on Vista and 7.
                    DirTreeNode dtn = (DirTreeNode)Nodes[i];
                    if (ruta.StartsWith(dtn.GetPathCompleto()) && AbrirNodo(dtn, ruta))
                    {
                        return true;//Limpio y busco el path
                    }//Fin de if (ruta.StartsWith(dtn.GetPathCompleto()))
                }//Fin de for (int i = 0; i < Nodes.Count; i++)
            }//Fin de if (seleccionar)

            return false;
        }//Fin de public bool SetPathCompletoSeleccionado(string ruta)
        #endregion Miembros privados

        #region Propiedades
        /// <summary>
        /// Obtiene el nodo archivo seleccionado actualmente
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FileTreeNode ArchivoSeleccinado
        {
            get { return _archivoSeleccionado; }
        }//Fin de public FileTreeNode ArchivoSeleccinado

        /// <summary>
        /// Obtiene el nodo directorio seleccionado actualmente
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DirTreeNode DirectorioSeleccionado
        {
            get { return _directorioSeleccionado; }
        }//Fin de public DirTreeNode DirectorioSeleccionado

        /// <summary>
        /// Asigna los filtros que deben aceptar los archivos
        /// </summary>
        [DefaultValue(typeof(string), ""),
        Description("Filtro que deben aceptar los archivos a mostrar")]
        public string Filtro
        {
            // The property is write-only; the filter is read back only through the array built by
            // OnCambioFiltro.
            set { OnCambioFiltro(value); }
        }//Fin de public string Filtro

        /// <summary>
        /// Obtiene o establece si los nodos hijos de los objetos son archivos o no
        /// </summary>
        [DefaultValue(false)]
        [Description("Obtiene o establece si deben mostrarse los archivos o no")]
        public bool SoloCarpetas
        {
            get { return !_verArchivos; }
            // Changing this only affects folders filled afterwards; nodes already loaded keep
            // their current children.
            set { _verArchivos = !value; }
        }//Fin de public bool SoloCarpetas

        #endregion Propiedades
    }//Fin de public class ExplorerTreeView : TreeView
}//Fin de namespace DorteVik
