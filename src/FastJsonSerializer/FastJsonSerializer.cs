using System.IO;
using Newtonsoft.Json;

namespace FastJsonSerializer {
  /// <summary>
  /// Writes a fast JSON type as text.
  /// </summary>
  public static class FastJsonSerializer {
    public static string Serialize<T>(T value) where T : IFastJsonSerializable {
      using (var text = new StringWriter()) {
        using (var writer = new JsonTextWriter(text)) {
          value.Serialize(writer);
        }
        return text.ToString();
      }
    }
  }
}
