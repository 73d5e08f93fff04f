namespace AoComponents.Model.Sucesos
{
    public enum EstadoSuceso
    {
        Activo,
        Completado,
        Error
    }
}
