namespace utils.lang
{
    /// <summary>
    /// A mutable box, so a value can be shared and replaced by lambdas and coroutines.
    /// </summary>
    public class Wrapper<T>
    {
        public T Value { get; set; }
    }
}
