namespace AoComponents.Async
{
    /// <summary>
    /// Operaciones asíncronas que afectan a un AudioStream soportadas
    /// </summary>
    public enum AudioStreamAsyncOperacion
    {
        /// <summary>
        /// Zero value, so a default-initialised field reads as no operation in progress.
        /// </summary>
        Ninguna = 0,
        /// <summary>
        /// El borrado de archivos en una carpeta del player asociado
        /// </summary>
        BorradoArchivos,
        /// <summary>
        /// La inserción de archivos a una carpeta del player asociado
        /// </summary>
        InsercionArchivos
    }
}
