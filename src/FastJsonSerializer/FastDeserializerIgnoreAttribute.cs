/*
 * Marker attribute with no members, allowed only on fields and properties.
 */
using System;

namespace FastJsonSerializer
{
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public sealed class FastDeserializerIgnoreAttribute : Attribute
  {
  }
}
