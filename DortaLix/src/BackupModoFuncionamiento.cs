namespace DortaLix
{
    /// <summary>
    /// Enumerado que indica los modos de funcionamiento de los distintos backup del proyecto.
    /// </summary>
    public enum BackupModoFuncionamiento
    {
        /// <summary>
        /// Modo normal de funcionamiento
        /// </summary>
        Normal,
        /// <summary>
        /// Modo Backup en el que solo se realizará la carga de datos (Solo para el backup de devicelist)
        /// </summary>
        SoloCargar,
        /// <summary>
        /// Modo Backup en el que solo se realizará el guardado de datos (Para todos los backup)
        /// </summary>
        SoloGuardar
    }
}
