namespace AoComponents.Async
{
    /// <summary>
    /// Describe un evento de operaciones asíncronas sobre un AudioStream
    /// </summary>
    public class AudioStreamAsyncOperacionEventArgs
    {
        /// <summary>
        /// The operation is fixed at construction and exposed read-only, so handlers cannot change
        /// what later subscribers see.
        /// </summary>
        public AudioStreamAsyncOperacionEventArgs(AudioStreamAsyncOperacion operacion)
        {
            this.Operacion = operacion;
        }

        /// <summary>
        /// Operación descrita en el evento.
        /// </summary>
        public AudioStreamAsyncOperacion Operacion { get; private set; }
    }
}
