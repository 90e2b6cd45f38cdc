using System.IO;

namespace FastJsonSerializer {
  /// <summary>
  /// A type that writes and reads its own fields in binary, in the same order both ways. TypeCode
  /// is the code BinarySerializationFactory creates it from.
  /// </summary>
  public interface IBinarySerializable {
    void Write(BinaryWriter writer);
    void Read(BinaryReader reader);
    int TypeCode { get; }
  }
}
