using System;

namespace BravoNor.Common
{
  /*****
   * Add this attribute to classes that would like to be pretty printed.
   ****/
  [AttributeUsage(AttributeTargets.Class)]
  public class FsSerializePretty : Attribute
  {
    /// <summary>
    /// Marker attribute read by serialization code.
    /// </summary>
    public FsSerializePretty()
    {
    }
  }
}
