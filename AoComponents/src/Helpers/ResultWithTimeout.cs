namespace AoComponents.Helpers
{
    /// <summary>
    /// A task's result, or TimeoutReached when it didn't come in time.
    /// </summary>
    public class ResultWithTimeout<T>
    {
        public T Result { get; set; }
        public bool TimeoutReached { get; set; }
    }
}
