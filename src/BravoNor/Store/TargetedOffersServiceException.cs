/*
 * Exception carrying a message, for failures from the targeted offers service.
 */
using System;
using BravoNor.Engine;
using Newtonsoft.Json;

namespace BravoNor.Store
{
    public class TargetedOffersServiceException : Exception
    {
        public TargetedOffersServiceException(String message) : base(message)
        {
        }
    }
}
