/*
 * Exception for binary serialization failures, offering the usual three constructors: no
 * arguments, a message, and a message with an inner exception.
 */
namespace FastJsonSerializer
{
  using System;

  public class BinarySerializationException : Exception
  {
    public BinarySerializationException()
    {
    }

    public BinarySerializationException(string message)
      : base(message)
    {
    }

    public BinarySerializationException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
