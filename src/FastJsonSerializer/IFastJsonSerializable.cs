using Newtonsoft.Json;

namespace FastJsonSerializer {
  /// <summary>
  /// A type that writes itself as one JSON object.
  /// </summary>
  public interface IFastJsonSerializable {
    void Serialize(JsonWriter writer);
  }

  /// <summary>
  /// A type that fills itself from the JSON object the reader is on (or before) and returns
  /// itself, the reader left on the object's end.
  /// </summary>
  public interface IFastJsonDeserializable {
    object Deserialize(JsonReader reader, JsonConverters converters = null);
  }

  /// <summary>
  /// Handed through a deserialization to every nested read; it carries nothing the reads need
  /// beyond the types' own code.
  /// </summary>
  public class JsonConverters {
  }
}
