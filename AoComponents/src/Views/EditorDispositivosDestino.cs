/*
 * A modal Windows Forms dialog where the user picks destination devices by MAC, either from a flat
 * tree of all devices or from a tree of areas and groups. The selection lives only in
 * _seleccionados. The filter flags build a list of predicates that decides which devices get
 * nodes. Changing a filter or assigning the selection rebuilds both trees, the MAC-to-node index,
 * the connection snapshot and the final list. A click toggles one device or a whole group, then
 * recolours and repaints both trees without rebuilding them. The rows are owner-drawn, and
 * adjacent selected rows are joined into one outline. Aceptar and Cancelar set DialogResult and
 * close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Model;
using AoComponents.Services;
using TelveRel.Localization;
using TelveRel;
using Evbeto.AIP.Helpers;
using System.Text;

namespace AoComponents.Views
{
    public partial class EditorDispositivosDestino : Form, IEditorDispositivosDestinoView
    {
        /// <summary>
        /// These are field initializers, so they run before the constructor body and the
        /// repositories are ready when Init builds the trees.
        /// </summary>
        private IRepositorioDispositivos _repoDispositivos = IocContainer.Current.Resolve<IRepositorioDispositivos>();
        private IRepositorioAreas _repoAreas = IocContainer.Current.Resolve<IRepositorioAreas>();
        private IRepositorioGrupos _repoGrupos = IocContainer.Current.Resolve<IRepositorioGrupos>();
        private IStringResources _stringResources = IocContainer.Current.Resolve<IStringResources>();

        /// <summary>
        /// MACs of the selected devices. This list is the selection itself. It can hold MACs that
        /// no tree node shows, for example devices hidden by a filter, and those MACs are kept as
        /// they are.
        /// </summary>
        private List<string> _seleccionados = new List<string>();
        /// <summary>
        /// MACs that were connected at the last rebuild. Only painting reads this list.
        /// </summary>
        private List<string> _cacheConectados = new List<string>();

        /// <summary>
        /// Each device must pass every predicate here to get a node. OnFiltroCambio rebuilds the
        /// list from the flag fields.
        /// </summary>
        private List<Func<Dispositivo, bool>> _filtros = new List<Func<Dispositivo, bool>>();

        /// <summary>
        /// Maps a MAC to every node that shows that device in either tree. A device listed under
        /// the root, an area and a group is therefore recoloured in all three places at once.
        /// </summary>
        private Dictionary<string, List<TreeNode>> _dicMacNodos = new Dictionary<string, List<TreeNode>>();

        /// <summary>
        /// The default of true hides offline, unselected devices from the first build, which Init
        /// triggers through OnFiltroCambio.
        /// </summary>
        private bool _soloConectados = true;
        private bool _soloReproductores = false;
        private bool _filtrarServidoresPC = false;
        private Func<Dispositivo, bool> _filtroUsuario = null;

        /// <summary>
        /// Background for selected device rows. Group rows use COLORMARCADOGRUPO, which holds the
        /// same colour.
        /// </summary>
        private static readonly Color COLORMARCADODISPOSITIVO = Color.Beige;
        private static readonly Color COLORMARCADOGRUPO = Color.Beige;

        /// <summary>
        /// Handlers are attached after InitializeComponent creates the trees and before Init builds
        /// their nodes.
        /// </summary>
        public EditorDispositivosDestino()
        {
            InitializeComponent();
            _arbolGruposAreas.DrawNode += _arbolGrupos_DrawNode;
            _arbolDispositivos.DrawNode += _arbolDispositivos_DrawNode;
            _arbolGruposAreas.NodeMouseClick += _arbolGrupos_NodeMouseClick;
            _arbolDispositivos.NodeMouseClick += _arbolDispositivos_NodeMouseClick;

            Init();
        }

        /// <summary>
        /// Replacing the selection rebuilds both trees, because the connection filter keeps
        /// selected devices visible even when they are offline.
        /// </summary>
        public string[] MacsSeleccionadas
        {
            get
            {
                // ToArray returns a new array, so a caller that changes it does not touch the
                // selection.
                return _seleccionados.ToArray();
            }
            set
            {
                // Clear runs first, so a null value throws in AddRange after the old selection is
                // already gone. Duplicate MACs in value are kept as given.
                _seleccionados.Clear();
                _seleccionados.AddRange(value);
                OnSeleccionadosCambio();
            }
        }

        /// <summary>
        /// This is evaluated lazily on each enumeration. MACs the repository no longer knows are
        /// dropped from the result.
        /// </summary>
        public IEnumerable<Dispositivo> Seleccionados
        {
            get
            {
                return _seleccionados.Select(mac => _repoDispositivos.DispositivoByMac(mac)).Where(disp => disp != null);
            }
            set
            {
                _seleccionados.Clear();
                // A null element in value makes d.MAC throw partway through, after the selection
                // has been cleared.
                _seleccionados.AddRange(value.Select(d => d.MAC));
                OnSeleccionadosCambio();
            }
        }

        public bool SoloConectados
        {
            get
            {
                return _soloConectados;
            }
            set
            {
                // The equality guard skips a full rebuild of both trees when the value does not
                // change.
                if (_soloConectados == value) return;

                _soloConectados = value;
                OnFiltroCambio();
            }
        }

        public bool SoloReproductores
        {
            get
            {
                return _soloReproductores;
            }
            set
            {
                if (_soloReproductores == value) return;

                _soloReproductores = value;
                OnFiltroCambio();
            }
        }

        public bool FiltrarServidoresPC
        {
            get
            {
                return _filtrarServidoresPC;
            }
            set
            {
                if (_filtrarServidoresPC == value) return;

                _filtrarServidoresPC = value;
                OnFiltroCambio();
            }
        }

        public Func<Dispositivo, bool> FiltroUsuario
        {
            get
            {
                return _filtroUsuario;
            }
            set
            {
                // Delegates compare equal by target and method, so assigning the same method group
                // again does not rebuild.
                if (_filtroUsuario == value) return;

                _filtroUsuario = value;
                OnFiltroCambio();
            }
        }

        /// <summary>
        /// Init sets Text to a localized caption, so assigning Titulo afterwards replaces it.
        /// </summary>
        public string Titulo
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Buttons and localized texts are set first. OnFiltroCambio then builds the filter list
        /// and triggers the first full build of both trees.
        /// </summary>
        private void Init()
        {
            _btAceptar.Click += _btAceptar_Click;
            _btCancelar.Click += _btCancelar_Click;
            // Enter triggers Aceptar and Esc triggers Cancelar.
            AcceptButton = _btAceptar;
            CancelButton = _btCancelar;

            CargarIdiomaActual();
            OnFiltroCambio();
        }

        private void RefrescarArbolesDeDispositivos()
        {
            // The old nodes are discarded, so their entries go too. CachearNodosPorMac refills the
            // index as each tree is built.
            _dicMacNodos.Clear();
            // Painting uses this snapshot, so the italic and offline icon reflect connection state
            // at the last rebuild. The filter and tooltips read IsConnected directly.
            RefrescarCacheConectados();
            // Both trees must exist and the index must be full before backgrounds are set. The
            // final list is built last because it reads the children of the all-devices root.
            RefrescarArbolDeGruposAreas();
            RefrescarArbolTodosDispositivos();
            AjustarFondosNodos();
            RefrescarListaFinal();
        }

        /// <summary>
        /// Device rows are coloured through the index. Group-like rows are coloured here only at
        /// the top level, which is the root of the all-devices tree and each area or group node.
        /// AjustarFondoNodoGrupo does not recurse.
        /// </summary>
        private void AjustarFondosNodos()
        {
            AjustarFondoNodosDispositivosSeleccionados();
            AjustarFondoNodoGrupo(_arbolDispositivos.Nodes[0]);

            foreach (TreeNode nodo in _arbolGruposAreas.Nodes)
            {
                AjustarFondoNodoGrupo(nodo);
            }
        }

        private void RefrescarArbolTodosDispositivos()
        {
            // BeginUpdate and EndUpdate suspend repainting while every node is replaced.
            _arbolDispositivos.BeginUpdate();
            _arbolDispositivos.Nodes.Clear();

            var nodosDispositivos = CrearNodosDispositivos(_repoDispositivos.Dispositivos);

            // The root's Tag is a string rather than a Dispositivo, so EsNodoGrupo treats it as a
            // group, and clicking it selects or clears every visible device.
            var nodoTodos = new TreeNode()
            {
                Text = _stringResources.GetString("common.todos").ToUpper(),
                Tag = "TODOS",
                ImageKey = "todos",
                SelectedImageKey = "todos"
            };

            _arbolDispositivos.Nodes.Add(nodoTodos);
            nodoTodos.Nodes.AddRange(nodosDispositivos);
            CachearNodosPorMac(nodosDispositivos);

            _arbolDispositivos.EndUpdate();
            nodoTodos.Expand();
        }

        private void RefrescarArbolDeGruposAreas()
        {
            _arbolGruposAreas.BeginUpdate();
            _arbolGruposAreas.Nodes.Clear();

            var nodosAreasGrupos = new List<TreeNode>();

            // All areas are added before all groups. An area or group whose devices are all
            // filtered out still gets a node, just with no children.
            foreach (var area in _repoAreas.Areas)
            {
                var nodoArea = CrearNodoArea(area);

                // One device can sit under several areas and groups. Each copy is registered under
                // the same MAC.
                var nodosDispositivos = CrearNodosDispositivos(area.Dispositivos);
                nodoArea.Nodes.AddRange(nodosDispositivos);
                CachearNodosPorMac(nodosDispositivos);

                nodosAreasGrupos.Add(nodoArea);
            }

            foreach (var grupo in _repoGrupos.Grupos)
            {
                var nodoGrupo = CrearNodoGrupo(grupo);

                var nodosDispositivos = CrearNodosDispositivos(grupo.Dispositivos);
                nodoGrupo.Nodes.AddRange(nodosDispositivos);
                CachearNodosPorMac(nodosDispositivos);

                nodosAreasGrupos.Add(nodoGrupo);
            }

            _arbolGruposAreas.Nodes.AddRange(nodosAreasGrupos.ToArray());

            _arbolGruposAreas.EndUpdate();
            _arbolGruposAreas.ExpandAll();
        }

        private TreeNode[] CrearNodosDispositivos(IEnumerable<Dispositivo> dispositivos)
        {
            // Filters and ordering apply identically to every tree, so a device is either present
            // in all of its places or in none.
            var nodos = (from d in dispositivos
                        where PasaFiltroDispositivo(d)
                        orderby d.Name
                        select CrearNodoDispositivo(d)).ToArray();

            return nodos;
        }

        private void RefrescarListaFinal()
        {
            _listaFinal.BeginUpdate();
            _listaFinal.Items.Clear();

            // The list follows the root's children, so it is sorted by name and shows only devices
            // that passed the filters. A selected MAC with no node here stays in _seleccionados
            // but is not listed.
            var items = from dispositivo in _arbolDispositivos.Nodes[0].Nodes.Cast<TreeNode>().Select(nodo => nodo.Tag as Dispositivo)
                        where _seleccionados.Contains(dispositivo.MAC)
                        select new ListViewItem(dispositivo.Name)
                        {
                            ToolTipText = CrearToolTipDispostivo(dispositivo)
                        };

            _listaFinal.Items.AddRange(items.ToArray());
            _listaFinal.EndUpdate();
        }
        
        /// <summary>
        /// Returns true only when the MAC is seen for the first time in this rebuild.
        /// CachearNodosPorMac does not use the result.
        /// </summary>
        private bool RegistrarNodo(string mac, TreeNode nodo)
        {   
            bool primeraInstancia = false;

            if (!_dicMacNodos.ContainsKey(mac))
            {
                _dicMacNodos.Add(mac, new List<TreeNode>());
                primeraInstancia = true;
            }

            _dicMacNodos[mac].Add(nodo);
            return primeraInstancia;
        }

        private void CachearNodosPorMac(IEnumerable<TreeNode> nodos)
        {
            // Every node passed here must carry a Dispositivo in Tag, or the cast throws.
            var conjunto = nodos.GroupBy(n => ((Dispositivo)n.Tag).MAC)
                .Select(g => new { Mac = g.Key, Nodos = g.ToList() });

            foreach (var ms in conjunto)
            {
                foreach (var n in ms.Nodos)
                {
                    RegistrarNodo(ms.Mac, n);
                }
            }
        }

        private TreeNode CrearNodoDispositivo(Dispositivo dispositivo)
        {
            // The Dispositivo in Tag is what marks the node as a device for selection, painting
            // and the index.
            var nodo = new TreeNode(dispositivo.Name)
            {
                Tag = dispositivo,
                ImageKey = "dispositivo",
                SelectedImageKey = "dispositivo"
            };

            return nodo;
        }

        private TreeNode CrearNodoGrupo(Grupo grupo)
        {
            // The label is the uppercased localized word for group in brackets, followed by the
            // group name. The Grupo in Tag makes EsNodoGrupo true.
            var nodo = new TreeNode()
            {
                Text = string.Format("[{0}] {1}", _stringResources.GetString("common.grupo").ToUpper() ,grupo.Nombre),
                Tag = grupo,
                ImageKey = "grupo",
                SelectedImageKey = "grupo"
            };

            return nodo;
        }

        private TreeNode CrearNodoArea(Area area)
        {
            var nodo = new TreeNode()
            {
                Text = string.Format("[{0}] {1}", _stringResources.GetString("common.area").ToUpper() ,area.Nombre),
                Tag = area,
                ImageKey = "area",
                SelectedImageKey = "area"
            };

            return nodo;
        }

        private void _arbolDispositivos_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            OnNodoClick(e);
        }

        private void _arbolGrupos_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            OnNodoClick(e);
        }

        /// <summary>
        /// Only clicks on the icon, the label or to the right of it toggle selection. Clicks in the
        /// indent area do not.
        /// </summary>
        private void OnNodoClick(TreeNodeMouseClickEventArgs e)
        {
            // HitTest runs on the node's own tree, so one handler serves both trees.
            var treeData = e.Node.TreeView.HitTest(e.X, e.Y);

            if (treeData.Location == TreeViewHitTestLocations.Image || treeData.Location == TreeViewHitTestLocations.Label ||
                treeData.Location == TreeViewHitTestLocations.RightOfLabel)
            {
                // This branch covers the all-devices root, areas and groups, since all of them
                // lack a Dispositivo tag.
                if (EsNodoGrupo(e.Node))
                {
                    // An empty area or group does nothing on click.
                    if (e.Node.Nodes.Count > 0)
                    {
                        CambiarSeleccionNodoGrupo(e.Node);
                    }
                }
                else
                {
                    CambiarSeleccionNodoDispositivo(e.Node);
                }

                // The same device appears in both trees, so both trees are recoloured and
                // repainted after any toggle.
                foreach (TreeNode nodo in _arbolGruposAreas.Nodes)
                {
                    AjustarFondoNodoGrupo(nodo);
                }

                AjustarFondoNodoGrupo(_arbolDispositivos.Nodes[0]);
                AjustarFondoNodosDispositivosSeleccionados();
                _arbolGruposAreas.Invalidate();
                _arbolDispositivos.Invalidate();
                // Only the final list is rebuilt, not the trees. A device deselected while offline
                // therefore keeps its node until the next filter or selection change.
                RefrescarListaFinal();
            }
        }

        private void OnDrawNodo(DrawTreeNodeEventArgs e)
        {
            var nodo = e.Node;
            bool esNodoDispositivo = false;
            bool esNodoConectado = false;

            // The row is painted from the node's X to near the client edge, wider than the text
            // bounds. The clip gets 1 extra pixel so the right border line, drawn at Right, is not
            // cut off.
            var drawingBounds = AjustarZonaPintadoNodo(e.Bounds, nodo);
            // The clip limits all drawing below to the adjusted row.
            e.Graphics.SetClip(new RectangleF(drawingBounds.Location, new SizeF(drawingBounds.Width + 1.0f, drawingBounds.Height)));
            // Every node is either a group or a device, so both branches below replace this value.
            bool esNodoSeleccionado = true;
            // There are four edges as point pairs: top, bottom, left, right. The bottom edge is at
            // Bottom - 1 so it stays inside the row.
            PointF[] vertices = {   new PointF(drawingBounds.Left, drawingBounds.Top),
                                    new PointF(drawingBounds.Right, drawingBounds.Top),
                                    new PointF(drawingBounds.Left, drawingBounds.Bottom - 1.0f),
                                    new PointF(drawingBounds.Right, drawingBounds.Bottom - 1.0f),
                                    new PointF(drawingBounds.Left, drawingBounds.Top),
                                    new PointF(drawingBounds.Left, drawingBounds.Bottom - 1.0f),
                                    new PointF(drawingBounds.Right, drawingBounds.Top),
                                    new PointF(drawingBounds.Right, drawingBounds.Bottom - 1.0f)};

            if (EsNodoGrupo(nodo))
            {
                // A group is outlined only when all of its visible devices are selected.
                esNodoSeleccionado = EsNodoGrupoCompleto(nodo);
                // For an expanded, fully selected group, the bottom edge only runs to where the
                // children start. This leaves the outline open so it joins the box around the
                // children.
                if (esNodoSeleccionado && nodo.IsExpanded)
                {
                    // vertices[3] is the end point of the bottom edge. For example, a group row at
                    // X 20 whose first child starts at X 39 keeps only the bottom segment from 20
                    // to 39.
                    vertices[3] = new PointF(nodo.Nodes[0].Bounds.Left, drawingBounds.Bottom - 1.0f);
                }
            }
            else if (EsNodoDispositivo(nodo))
            {
                var dispositivo = (Dispositivo)nodo.Tag;
                esNodoDispositivo = true;
                esNodoSeleccionado = _seleccionados.Contains(dispositivo.MAC);
                esNodoConectado = _cacheConectados.Contains(dispositivo.MAC);

                if (esNodoSeleccionado)
                {
                    // A device node always has a parent, which is the root, an area or a group.
                    // The first child joins upward only when that parent is fully selected,
                    // because then the parent's outline is left open below it.
                    bool esAnteriorSeleccionado = (nodo != nodo.Parent.FirstNode && EsNodoDispositivoSeleccionado(nodo.PrevNode))
                                        || (nodo == nodo.Parent.FirstNode && EsNodoGrupoCompleto(nodo.Parent));

                    // The last child never joins downward, so its bottom edge is always drawn and
                    // closes the box.
                    bool esSucesorSeleccionado = (nodo != nodo.Parent.LastNode && EsNodoDispositivoSeleccionado(nodo.NextNode));

                    if (esAnteriorSeleccionado)
                    {
                        // An empty start point marks an edge to skip. Adjacent selected devices
                        // then share one outline with no line between them.
                        vertices[0] = PointF.Empty;
                        vertices[1] = PointF.Empty;
                    }

                    if (esSucesorSeleccionado)
                    {
                        vertices[2] = PointF.Empty;
                        vertices[3] = PointF.Empty;
                    }
                }
            }

            // BackColor was set by the AjustarFondo methods. Unselected rows carry the tree's own
            // BackColor.
            using (var brush = new SolidBrush(nodo.BackColor))
            {
                e.Graphics.FillRectangle(brush, drawingBounds);
            }

            if (esNodoSeleccionado)
            {
                // The points are taken pairwise, one edge per pair.
                for (int i = 0; i < vertices.Length; i += 2)
                {
                    if (!vertices[i].IsEmpty)
                    {
                        PointF[] lineVertices = { vertices[i], vertices[i + 1] };
                        // With two points, DrawLines draws a single segment.
                        e.Graphics.DrawLines(Pens.Black, lineVertices);
                    }
                }
            }

            Font fuente = Font;
            if (esNodoDispositivo && !esNodoConectado)
            {
                // Offline devices, according to the cached snapshot, are drawn in italics.
                fuente = new Font(Font, FontStyle.Italic);
            }

            using (var sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;
                using (var brush = new SolidBrush(Color.Black))
                {
                    // The text is drawn in the adjusted row from the node's X and is vertically
                    // centred.
                    e.Graphics.DrawString(nodo.Text, fuente, brush, drawingBounds, sf);
                }
            }

            if (esNodoDispositivo && !esNodoConectado)
            {
                // The 16x16 icon is vertically centred and sits 18 px from the right edge. For a
                // 20 px row starting at y = 40, it is drawn at y = 42.
                int y = Convert.ToInt32(drawingBounds.Top + (drawingBounds.Height - 16.0f) / 2.0f);
                int x = Convert.ToInt32(drawingBounds.Right - 18.0f);
                // The icon is looked up by the "disconnected" key in _listaImagenes.
                e.Graphics.DrawImage(_listaImagenes.Images["disconnected"], new RectangleF(x, y, 16.0f, 16.0f));
            }
        }

        private static RectangleF AjustarZonaPintadoNodo(RectangleF drawingBounds, TreeNode nodo)
        {
            // nodo.Bounds.X is where the node's label begins, so the indent and the tree's own
            // icon stay outside the painted area.
            drawingBounds.X = Convert.ToSingle(nodo.Bounds.X);
            // The width ends 3 px before the client edge. For example, a client width of 219 and X
            // = 40 give a width of 176.
            drawingBounds.Width = Convert.ToSingle(nodo.TreeView.ClientSize.Width - drawingBounds.X - 3.0f);
            return drawingBounds;
        }

        private bool EsNodoGrupo(TreeNode nodo)
        {
            // Any non-device Tag counts as a group, including the string on the root, Area, Grupo
            // and null.
            return !(nodo.Tag is Dispositivo);
        }

        private bool EsNodoDispositivo(TreeNode nodo)
        {
            return (nodo.Tag is Dispositivo);
        }

        private bool EsNodoDispositivoSeleccionado(TreeNode nodo)
        {
            var dispositivo = nodo.Tag as Dispositivo;

            // Non-device nodes count as unselected.
            return dispositivo != null ? _seleccionados.Contains(dispositivo.MAC) : false;
        }

        private void CambiarSeleccionNodoGrupo(TreeNode nodo)
        {
            // A fully selected group is cleared. A group with none or only some of its devices
            // selected gets all of them selected.
            bool buscaSeleccionar = !EsNodoGrupoCompleto(nodo);
            // Only the devices shown under this node are changed. Members of the group that the
            // filters hid are left as they were.
            IEnumerable<Dispositivo> dispositivos = nodo.Nodes.Cast<TreeNode>().Select(n => n.Tag as Dispositivo);

            if (!buscaSeleccionar)
            {
                foreach (var dispositivo in dispositivos)
                {
                    DeseleccionarDispositivo(dispositivo);
                }
            }
            else
            {
                foreach (var dispositivo in dispositivos)
                {
                    SeleccionarDispositivo(dispositivo);
                }
            }
        }

        private void CambiarSeleccionNodoDispositivo(TreeNode nodo)
        {
            var dispositivo = ((Dispositivo)nodo.Tag);
            if (_seleccionados.Contains(dispositivo.MAC))
            {
                DeseleccionarDispositivo(dispositivo);
            }
            else
            {
                SeleccionarDispositivo(dispositivo);
            }          
        }

        private void SeleccionarDispositivo(Dispositivo dispositivo)
        {
            // This guard keeps clicks from adding a MAC twice. The property setters do not check
            // for duplicates.
            if (_seleccionados.Contains(dispositivo.MAC)) return;

            _seleccionados.Add(dispositivo.MAC);
        }

        private void DeseleccionarDispositivo(Dispositivo dispositivo)
        {
            // List.Remove drops only the first matching entry, so a MAC that a setter added twice
            // needs two removals.
            _seleccionados.Remove(dispositivo.MAC);
        }

        private void _arbolGrupos_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The whole row, including background, outline, text and icon, is painted in
            // OnDrawNodo.
            e.DrawDefault = false;
            OnDrawNodo(e);
        }

        private void _arbolDispositivos_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = false;
            OnDrawNodo(e);
        }

        private bool PasaFiltroDispositivo(Dispositivo dispositivo)
        {
            // A null entry in a repository collection gets no node.
            if (dispositivo == null) return false;

            // With no filters, All returns true, so every non-null device passes.
            return _filtros.All(filtro => filtro(dispositivo));
        }

        private bool EsNodoGrupoCompleto(TreeNode nodo)
        {
            // A group with no children is never considered complete, so it is never highlighted or
            // outlined.
            if (nodo.Nodes.Count == 0) return false;

            // For example, with three visible children of which two are selected, this returns
            // false, and a click then selects the third.
            return nodo.Nodes.Cast<TreeNode>().Select(n => n.Tag as Dispositivo).All(d => _seleccionados.Contains(d.MAC));
        }

        private void AjustarFondoNodoGrupo(TreeNode nodo)
        {
            // Device nodes passed here are left unchanged.
            if (EsNodoGrupo(nodo))
            {
                if (EsNodoGrupoCompleto(nodo))
                {
                    nodo.BackColor = COLORMARCADOGRUPO;
                }
                else
                {
                    // Resetting to the tree's colour undoes an earlier highlight once the group is
                    // no longer complete.
                    nodo.BackColor = nodo.TreeView.BackColor;
                }
            }
        }

        private void AjustarFondoNodosDispositivosSeleccionados()
        {
            // Only nodes registered in the current rebuild are visited. The selected state is
            // computed once per MAC and applied to every node for it.
            foreach (var kvp in _dicMacNodos)
            {
                var seleccionado = _seleccionados.Contains(kvp.Key);

                foreach (var nodo in kvp.Value)
                {
                    nodo.BackColor = seleccionado ? COLORMARCADODISPOSITIVO : nodo.TreeView.BackColor;
                }
            }
        }

        private void OnSeleccionadosCambio()
        {
            // Every assignment of the selection rebuilds both trees, even when the MACs are
            // unchanged.
            RefrescarArbolesDeDispositivos();
        }

        private void OnFiltroCambio()
        {
            // The list is rebuilt from the flags each time. The user filter goes last, so because
            // All stops at the first failure, the built-in filters run before it.
            _filtros.Clear();

            if (_soloConectados)
            {
                // The method group becomes a delegate that reads _seleccionados on each call, so
                // it reflects the selection at the time a rebuild runs.
                _filtros.Add(EsNoSeleccionadoConectado);
            }

            if (_soloReproductores)
            {
                _filtros.Add(EsDispositivoReproductor);
            }

            if (_filtrarServidoresPC)
            {
                _filtros.Add(NoEsServidorPC);
            }

            if (_filtroUsuario != null)
            {
                _filtros.Add(_filtroUsuario);
            }

            RefrescarArbolesDeDispositivos();
        }

        private bool NoEsServidorPC(Dispositivo arg)
        {
            // Devices of type PCServer are excluded when this filter is active.
            return !(arg.Type == Evbeto.AIP.DeviceType.PCServer);
        }

        private bool EsDispositivoReproductor(Dispositivo arg)
        {
            return arg.CanPlayAudio();
        }

        private bool EsNoSeleccionadoConectado(Dispositivo arg)
        {
            // Selected devices stay visible while offline, so they still show in the final list
            // and can be deselected.
            return _seleccionados.Any(mac => mac == arg.MAC) || arg.IsConnected;
        }

        private void _btAceptar_Click(object sender, EventArgs e)
        {
            // The result is set before Close so ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _btCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void CargarIdiomaActual()
        {
            // These assignments replace the designer's placeholder texts with resource strings.
            Text = _stringResources.GetString("common.dispositivos");
            _btAceptar.Text = _stringResources.GetString("common.aceptar");
            _btCancelar.Text = _stringResources.GetString("common.cancelar");
            _gboxSeleccion.Text = _stringResources.GetString("EditorDispositivosDestino._gboxSeleccion.Text");
            _lbTodosDispositivos.Text = _stringResources.GetString("EditorDispositivosDestino._lbTodosDispositivos.Text");
            _lbGruposAreas.Text = _stringResources.GetString("EditorDispositivosDestino._lbGruposAreas.Text");
            _lbListaFinal.Text = _stringResources.GetString("EditorDispositivosDestino._lbListaFinal.Text");
        }

        private string CrearToolTipDispostivo(Dispositivo dispositivo)
        {
            var builder = new StringBuilder();
            // The tooltip reads live IsConnected, while the italic text and offline icon use the
            // cached snapshot.
            if (dispositivo.IsConnected)
            {
                builder.AppendLine(_stringResources.GetString("common.conectado"));
            }
            else
            {
                builder.AppendLine(_stringResources.GetString("common.desconectado"));
            }

            // The query is deferred and runs again on Any and on Select. Membership uses the
            // Contains of the group's device collection.
            var grupos = _repoGrupos.Grupos.Where(g => g.Dispositivos.Contains(dispositivo)); 

            if (grupos.Any())
            {
                {
                    // AppendLine ends the line after the label, so ": " and the names begin the
                    // next line.
                    builder.AppendLine(_stringResources.GetString("common.grupos")).Append(": ")
                        .Append(GetResumenNombres(grupos.Select(g => g.Nombre), 3));
                }
            }

            var areas = _repoAreas.Areas.Where(a => a.Dispositivos.Contains(dispositivo));

            if (areas.Any())
            {
                builder.AppendLine(_stringResources.GetString("common.areas")).Append(": ")
                    .Append(GetResumenNombres(areas.Select(a => a.Nombre), 3));
            }

            return builder.ToString();
        }

        /// <summary>
        /// This joins the first three names on one line and then adds the count of the names after
        /// primerosCount. For example, A, B, C, D, E with 3 gives "A, B, C", a new line, then " +
        /// 2".
        /// </summary>
        private static string GetResumenNombres(IEnumerable<string> nombres, int primerosCount)
        {
            var builder = new StringBuilder();
            var primeros = string.Join(", ", nombres.Take(3));
            // nombres is enumerated once more here to count the names after the first
            // primerosCount.
            var count = nombres.Skip(primerosCount).Count();
            builder.AppendLine(primeros);
            if (count > 0)
            {
                builder.AppendFormat(" + {0}", count);
            }
            return builder.ToString();
        }

        private void RefrescarCacheConectados()
        {
            _cacheConectados.Clear();

            // The connection snapshot is taken from the repository's DataView rather than from
            // Dispositivos.
            _cacheConectados.AddRange(_repoDispositivos.DataView.Where(d=> d.IsConnected).Select(d => d.MAC));
        }

        DialogResult IEditorDispositivosDestinoView.ShowDialog()
        {
            // This explicit interface member forwards to Form.ShowDialog, so callers holding the
            // view interface get a modal dialog and its result.
            return ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ImageList, so disposing it releases the icons.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Diseñador #

        private IContainer components;
        private Label _lbListaFinal;
        private GroupBox _gboxSeleccion;
        private Label _lbTodosDispositivos;
        private Label _lbGruposAreas;
        private TreeView _arbolDispositivos;
        private TreeView _arbolGruposAreas;
        private ListView _listaFinal;
        private Button _btAceptar;
        private Button _btCancelar;
        private ImageList _listaImagenes;
        private ColumnHeader columnHeader1;

        /// <summary>
        /// Both trees are set to OwnerDrawText with ItemHeight 20, which makes DrawNode fire for
        /// each row and gives the 20 px rows used to centre the offline icon.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorDispositivosDestino));
            this._lbListaFinal = new System.Windows.Forms.Label();
            this._gboxSeleccion = new System.Windows.Forms.GroupBox();
            this._lbTodosDispositivos = new System.Windows.Forms.Label();
            this._lbGruposAreas = new System.Windows.Forms.Label();
            this._arbolDispositivos = new System.Windows.Forms.TreeView();
            this._listaImagenes = new System.Windows.Forms.ImageList(this.components);
            this._arbolGruposAreas = new System.Windows.Forms.TreeView();
            this._listaFinal = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._btAceptar = new System.Windows.Forms.Button();
            this._btCancelar = new System.Windows.Forms.Button();
            this._gboxSeleccion.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbListaFinal
            // 
            this._lbListaFinal.AutoSize = true;
            this._lbListaFinal.Location = new System.Drawing.Point(9, 8);
            this._lbListaFinal.Name = "_lbListaFinal";
            this._lbListaFinal.Size = new System.Drawing.Size(190, 13);
            this._lbListaFinal.TabIndex = 8;
            this._lbListaFinal.Text = "_DISPOSITIVOS_SELECCIONADOS_";
            // 
            // _gboxSeleccion
            // 
            this._gboxSeleccion.Controls.Add(this._lbTodosDispositivos);
            this._gboxSeleccion.Controls.Add(this._lbGruposAreas);
            this._gboxSeleccion.Controls.Add(this._arbolDispositivos);
            this._gboxSeleccion.Controls.Add(this._arbolGruposAreas);
            this._gboxSeleccion.Location = new System.Drawing.Point(254, 4);
            this._gboxSeleccion.Name = "_gboxSeleccion";
            this._gboxSeleccion.Size = new System.Drawing.Size(470, 366);
            this._gboxSeleccion.TabIndex = 10;
            this._gboxSeleccion.TabStop = false;
            this._gboxSeleccion.Text = "_SELECCION_DISPOSITIVOS_";
            // 
            // _lbTodosDispositivos
            // 
            this._lbTodosDispositivos.AutoSize = true;
            this._lbTodosDispositivos.Location = new System.Drawing.Point(6, 26);
            this._lbTodosDispositivos.Name = "_lbTodosDispositivos";
            this._lbTodosDispositivos.Size = new System.Drawing.Size(138, 13);
            this._lbTodosDispositivos.TabIndex = 3;
            this._lbTodosDispositivos.Text = "_TODOS_DISPOSITIVOS_";
            // 
            // _lbGruposAreas
            // 
            this._lbGruposAreas.AutoSize = true;
            this._lbGruposAreas.Location = new System.Drawing.Point(238, 26);
            this._lbGruposAreas.Name = "_lbGruposAreas";
            this._lbGruposAreas.Size = new System.Drawing.Size(107, 13);
            this._lbGruposAreas.TabIndex = 2;
            this._lbGruposAreas.Text = "_GRUPOS_AREAS_";
            // 
            // _arbolDispositivos
            // 
            this._arbolDispositivos.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this._arbolDispositivos.ImageIndex = 0;
            this._arbolDispositivos.ImageList = this._listaImagenes;
            this._arbolDispositivos.ItemHeight = 20;
            this._arbolDispositivos.Location = new System.Drawing.Point(9, 42);
            this._arbolDispositivos.Name = "_arbolDispositivos";
            this._arbolDispositivos.SelectedImageIndex = 0;
            this._arbolDispositivos.ShowPlusMinus = false;
            this._arbolDispositivos.Size = new System.Drawing.Size(223, 318);
            this._arbolDispositivos.TabIndex = 1;
            // 
            // _listaImagenes
            // 
            this._listaImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_listaImagenes.ImageStream")));
            this._listaImagenes.TransparentColor = System.Drawing.Color.Transparent;
            this._listaImagenes.Images.SetKeyName(0, "area");
            this._listaImagenes.Images.SetKeyName(1, "dispositivo");
            this._listaImagenes.Images.SetKeyName(2, "todos");
            this._listaImagenes.Images.SetKeyName(3, "grupo");
            this._listaImagenes.Images.SetKeyName(4, "disconnected");
            // 
            // _arbolGruposAreas
            // 
            this._arbolGruposAreas.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this._arbolGruposAreas.ImageKey = "dispositivo_unico";
            this._arbolGruposAreas.ImageList = this._listaImagenes;
            this._arbolGruposAreas.ItemHeight = 20;
            this._arbolGruposAreas.Location = new System.Drawing.Point(238, 42);
            this._arbolGruposAreas.Name = "_arbolGruposAreas";
            this._arbolGruposAreas.SelectedImageIndex = 0;
            this._arbolGruposAreas.Size = new System.Drawing.Size(223, 318);
            this._arbolGruposAreas.TabIndex = 0;
            // 
            // _listaFinal
            // 
            this._listaFinal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._listaFinal.Cursor = System.Windows.Forms.Cursors.Default;
            this._listaFinal.FullRowSelect = true;
            this._listaFinal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listaFinal.Location = new System.Drawing.Point(12, 24);
            this._listaFinal.Name = "_listaFinal";
            this._listaFinal.ShowItemToolTips = true;
            this._listaFinal.Size = new System.Drawing.Size(236, 340);
            this._listaFinal.TabIndex = 9;
            this._listaFinal.UseCompatibleStateImageBehavior = false;
            this._listaFinal.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 222;
            // 
            // _btAceptar
            // 
            this._btAceptar.Location = new System.Drawing.Point(568, 386);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new System.Drawing.Size(75, 23);
            this._btAceptar.TabIndex = 7;
            this._btAceptar.Text = "_ACEPTAR_";
            this._btAceptar.UseVisualStyleBackColor = true;
            // 
            // _btCancelar
            // 
            this._btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btCancelar.Location = new System.Drawing.Point(649, 386);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 6;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;
            // 
            // EditorDispositivosDestino
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(736, 418);
            this.Controls.Add(this._lbListaFinal);
            this.Controls.Add(this._gboxSeleccion);
            this.Controls.Add(this._listaFinal);
            this.Controls.Add(this._btAceptar);
            this.Controls.Add(this._btCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditorDispositivosDestino";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EditorDispositivosDestino";
            this._gboxSeleccion.ResumeLayout(false);
            this._gboxSeleccion.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
