/*
 * Game exception for layout errors, passing its parameter as message.
 */
namespace system.error
{
    public class LayoutException : GameException
    {
        public LayoutException(string param) : base(param)
        {
        }
    }
}
