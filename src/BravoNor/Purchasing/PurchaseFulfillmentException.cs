/*
 * An exception whose only constructor forwards a message to the base Exception.
 */
using System;

namespace BravoNor.Purchasing
{
    public class PurchaseFulfillmentException : Exception
    {
        public PurchaseFulfillmentException(string message) : base(message)
        {
        }
    }
}
