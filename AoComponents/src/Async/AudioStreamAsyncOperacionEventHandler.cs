namespace AoComponents.Async
{
    /// <summary>
    /// Representa el método que manejará eventos de operaciones asíncronas sobre un AudioStream
    /// </summary>
    /// <param name="sender">Desencadenador del evento</param>
    /// <param name="e">Datos describiendo el evento</param>
    public delegate void AudioStreamAsyncOperacionEventHandler(object sender, AudioStreamAsyncOperacionEventArgs e);

}
