/*
 * Static entry points that read one IBinarySerializable object, from either a byte array or a
 * stream, by wrapping it in a BinaryReader and calling BinarySerializationUtil.ReadObject.
 */
using System.IO;

namespace FastJsonSerializer
{
  public static class FastBinaryDeserializer
  {
    public static T Deserialize<T>(byte[] bytes) where T : class, IBinarySerializable
    {
      // A null array returns null instead of throwing.
      if (bytes == null)
      {
        return null;
      }
      using (var stream = new MemoryStream(bytes))
      using (var reader = new BinaryReader(stream))
      {
        return Deserialize<T>(reader);
      }
    }

    static T Deserialize<T>(BinaryReader reader) where T : class, IBinarySerializable
    {
      return BinarySerializationUtil.ReadObject<T>(reader);
    }

    /// <summary>
    /// Disposing the BinaryReader also closes the stream passed in, so the caller cannot use it
    /// afterwards.
    /// </summary>
    public static T Deserialize<T>(Stream stream) where T : class, IBinarySerializable
    {
      using (var reader = new BinaryReader(stream))
      {
        return Deserialize<T>(reader);
      }
    }
  }
}
