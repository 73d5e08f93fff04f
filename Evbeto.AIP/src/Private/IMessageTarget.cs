namespace Evbeto.AIP.Private
{
    /// <summary>
    /// Receives raw numeric notifications from an IMessageSource.
    /// </summary>
    public interface IMessageTarget
    {
        /// <summary>
        /// define el objeto que funciona como fuente emisora de notificaciones
        /// </summary>
        IMessageSource Source { get; set; }

        /// <summary>
        /// procesa la notificación recibida de la fuente de notificaciones
        /// </summary>
        /// <param name="idEvent">Se trata de un identificador del evento de notificación</param>
        /// <param name="param1">Primer parámetro del evento de notificación</param>
        /// <param name="param2">Segundo parámetro del evento de notificación</param>
        /// <param name="idStream">identificador de la stream qué es el origen de la notificación</param>
        void Message(uint idEvent, uint param1, uint param2, uint idStream);

        /// <summary>
        /// Crea la conexión entre los objetos fuente de notificaciones y sus objetivos (configurado con el primer parámetro)
        /// </summary>
        /// <param name="newTarget">define el objetivo</param>
        void AddTargetToSource(IMessageTarget newTarget);
    }
}
