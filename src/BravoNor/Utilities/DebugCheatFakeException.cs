/*
 * Exception type thrown by the Cheats menu entries, carrying only a message.
 */
using System;

namespace BravoNor.Utilities
{
    public class DebugCheatFakeException : Exception
    {
        public DebugCheatFakeException(string message) : base(message)
        {
        }
    }
}
