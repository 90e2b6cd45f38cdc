using System.IO;
using Newtonsoft.Json;

namespace FastJsonSerializer {
  /// <summary>
  /// Reads a fast JSON type from text.
  /// </summary>
  public static class FastJsonDeserializer {
    public static T Deserialize<T>(string json) where T : class, IFastJsonDeserializable, new() {
      using (var reader = new JsonTextReader(new StringReader(json))) {
        return (T) new T().Deserialize(reader);
      }
    }
  }
}
