namespace DorteVik
{
    /// <summary>
    /// A group of the GroupListView, such as one area or one device group. Tipo is the key of the
    /// grouping type it belongs to. Two groups are equal when name and type are.
    /// </summary>
    public class GroupListViewGroup
    {
        public GroupListViewGroup(string nombre, string tipo)
        {
            Nombre = nombre;
            Tipo = tipo;
        }

        public string Nombre { get; }

        public string Tipo { get; }

        public override bool Equals(object obj)
        {
            var otro = obj as GroupListViewGroup;
            return otro != null && otro.Nombre == Nombre && otro.Tipo == Tipo;
        }

        public override int GetHashCode()
        {
            return (Nombre ?? "").GetHashCode() ^ (Tipo ?? "").GetHashCode();
        }
    }
}
