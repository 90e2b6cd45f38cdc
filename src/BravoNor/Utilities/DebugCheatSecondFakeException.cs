/*
 * Second message-only exception type, thrown by a scheduled Cheats menu action.
 */
using System;
using BravoNor.Engine;

namespace BravoNor.Utilities
{
    public class DebugCheatSecondFakeException : Exception
    {
        public DebugCheatSecondFakeException(string message) : base(message)
        {
        }
    }
}
