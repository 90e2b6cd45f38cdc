using System;

namespace BravoNor.Application
{
    /// <summary>
    /// Class represents exception raised when something goes wrong with Card Data
    /// 
    /// </summary>
    public class CardDataException : Exception
    {
        /// <summary>
        /// Constructs and initializes CardDataException
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        public CardDataException(string message)
            : base(message)
        {
            //empty
        }
    }
}
