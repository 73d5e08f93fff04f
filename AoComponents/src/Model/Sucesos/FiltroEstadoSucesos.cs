namespace AoComponents.Model.Sucesos
{
    public enum FiltroEstadoSucesos
    {
        Todos,
        Activos,
        NoActivos
    }
}
