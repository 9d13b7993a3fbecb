/*
 * Base exception type for game errors, carrying only a message.
 */
using System;

namespace system.error
{
    public class GameException : Exception
    {
        public GameException(string message) : base(message)
        {
            
        }
    }
}
