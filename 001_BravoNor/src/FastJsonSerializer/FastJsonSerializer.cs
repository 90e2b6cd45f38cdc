using System.IO;
using Newtonsoft.Json;

namespace FastJsonSerializer {
  /// <summary>
  /// Writes a fast JSON type as text.
  /// </summary>
  public static class FastJsonSerializer {
    public static string Serialize(IFastJsonSerializable data) {
      using (var stringWriter = new StringWriter()) {
        using (var writer = new JsonTextWriter(stringWriter)) {
          data.Serialize(writer);
        }
        return stringWriter.ToString();
      }
    }
  }
}
