/*
 * Third message-only exception type, thrown by a scheduled Cheats menu action.
 */
using System;

namespace BravoNor.Utilities
{
    public class DebugCheatThirdFakeException : Exception
    {
        public DebugCheatThirdFakeException(string message) : base(message)
        {
        }
    }
}
