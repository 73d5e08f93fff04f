using System.Collections.Generic;

namespace DorteVik
{
    /// <summary>
    /// An entry of the GroupListView: the name shown, the value behind it, and the groups (of any
    /// grouping type) it belongs to.
    /// </summary>
    public class GroupListViewItem
    {
        private readonly List<GroupListViewGroup> _grupos = new List<GroupListViewGroup>();

        public GroupListViewItem(string nombre, object valor)
        {
            Nombre = nombre;
            Valor = valor;
        }

        public string Nombre { get; }

        public object Valor { get; }

        public IEnumerable<GroupListViewGroup> Grupos
        {
            get { return _grupos; }
        }

        public void AddGrupo(GroupListViewGroup grupo)
        {
            _grupos.Add(grupo);
        }
    }
}
