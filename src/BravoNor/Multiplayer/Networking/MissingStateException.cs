using System;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// A state machine was asked to act in a state it does not know.
    /// </summary>
    public class MissingStateException : Exception
    {
        public MissingStateException(string message) : base(message)
        {
        }
    }
}
