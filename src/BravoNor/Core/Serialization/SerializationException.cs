/*
 * Base exception for errors about malformed or missing serialized data.
 */
using System;

namespace BravoNor.Core.Serialization
{
    public class SerializationException : Exception
    {
        public SerializationException(string message)
            : base(message)
        {
        }
    }
}
