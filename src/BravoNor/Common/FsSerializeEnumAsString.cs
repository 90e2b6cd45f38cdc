/*
 * Marker attribute limited to classes, with no data or behavior.
 */
using System;

namespace BravoNor.Common
{
  [System.AttributeUsage(System.AttributeTargets.Class)]
  public class FsSerializeEnumAsString : Attribute
  {
    public FsSerializeEnumAsString()
    {
    }
  }
}
