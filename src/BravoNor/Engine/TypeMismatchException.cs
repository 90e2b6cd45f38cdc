/*
 * An ArgumentException for a value of the wrong type. Because the constructor is private, it is
 * created only through GetInstance.
 */
using System;

namespace BravoNor.Engine
{
    public class TypeMismatchException : ArgumentException
    {
        /// <summary>
        /// The message reads "&lt;object&gt; should be &lt;type&gt;"; for example, "abc" and
        /// typeof(int) give "abc should be System.Int32". A null object prints as empty.
        /// </summary>
        public static TypeMismatchException GetInstance(Type expectedType, object objectInError)
        {
            return new TypeMismatchException(
                string.Format("{0} should be {1}",
                    objectInError,
                    expectedType
                )
            );
        }

        /** overloads **/
        private TypeMismatchException(string message) : base(message){ }
    }
}
