/*
 * Attribute that carries one signature string, allowed on classes, interfaces, properties and
 * fields; the signature can only be set through the constructor.
 */
using System;

namespace FastJsonSerializer
{
  [AttributeUsage(AttributeTargets.Class
    | AttributeTargets.Property
    | AttributeTargets.Field
    | AttributeTargets.Interface)]
  public sealed class DeserializerAttribute : Attribute
  {
    public string Signature { get; private set; }
    public DeserializerAttribute(string signature)
    {
      Signature = signature;
    }
  }
}
