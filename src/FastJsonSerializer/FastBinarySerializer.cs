/*
 * Writes one IBinarySerializable object to a file through a BinaryWriter and
 * BinarySerializationUtil.WriteObject, then disposes both the writer and the file.
 */
using System.IO;

namespace FastJsonSerializer
{
  public static class FastBinarySerializer
  {
    /// <summary>
    /// With the default FileMode.OpenOrCreate, an existing file is not truncated, so bytes beyond
    /// the end of the newly written data stay in the file.
    /// </summary>
    public static void Serialize<T>(string filePath, T data,
      FileMode fileMode = FileMode.OpenOrCreate, FileAccess fileAccess = FileAccess.Write) where T : class, IBinarySerializable
    {
      using (var stream = new FileStream(filePath, fileMode, fileAccess))
      using (var binaryWriter = new BinaryWriter(stream))
      {
        BinarySerializationUtil.WriteObject(binaryWriter, data);
      }
    }
  }
}
