namespace AoComponents.Model.Sucesos
{
    public enum TipoSuceso
    {
        Programado,
        Instantaneo,
        Evento
    }
}
