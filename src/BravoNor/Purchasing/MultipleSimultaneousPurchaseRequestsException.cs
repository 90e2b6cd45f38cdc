/*
 * An exception type with only a parameterless constructor and no message of its own.
 */
using System;

namespace BravoNor.Purchasing
{
    public class MultipleSimultaneousPurchaseRequestsException : Exception
    {
        public MultipleSimultaneousPurchaseRequestsException() { }
    }
}
