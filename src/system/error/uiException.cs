/*
 * Game exception for UI errors, carrying only a message.
 */
namespace system.error
{
    public class UiException : GameException
    {
        
        public UiException(string message) : base(message)
        {
            
        }
    }
}
