/*
 * Reads JSON with a Newtonsoft JsonReader into strings, string lists, dictionaries of lists and
 * dictionaries of IFastJsonDeserializable values. Each reader first handles a JSON null and then
 * checks the opening token with EnsureToken. The collection readers step forward with
 * ReadPastComments, so comment tokens between entries are skipped. Any unexpected token throws a
 * JsonSerializationException, and GetPositionInSource adds the reader's location to its message.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace FastJsonSerializer {
  /// <summary>
  /// Reads values for the fast JSON types. Each read takes the token the reader is on and leaves
  /// the reader on the value's last token; a JSON null gives null.
  /// </summary>
  public static class ReaderUtil {
    /// <summary>
    /// Checks the current token only and never advances the reader, so callers must read before the
    /// check.
    /// </summary>
    public static void EnsureToken(JsonToken expected, JsonReader reader) {
      if (reader.TokenType != expected) {
        throw new JsonSerializationException(
          $"Expected {expected} but found {reader.TokenType}. {GetPositionInSource(reader)}");
      }
    }

    public static string GetPositionInSource(JsonReader reader) {
      var lineInfo = reader as IJsonLineInfo;
      if (lineInfo == null || !lineInfo.HasLineInfo()) {
        return $"Path '{reader.Path}'.";
      }
      return $"Path '{reader.Path}', line {lineInfo.LineNumber}, position {lineInfo.LinePosition}.";
    }

    public static string ReadString(JsonReader reader, JsonConverters converters) {
      if (reader.TokenType == JsonToken.Null) {
        return null;
      }
      if (reader.TokenType != JsonToken.String) {
        throw new JsonSerializationException(
          $"Expected a string but found {reader.TokenType}. {GetPositionInSource(reader)}");
      }
      return (string) reader.Value;
    }

    /// <summary>
    /// Each loop pass takes two reads: the first lands on a property name and the second on its
    /// value. A value other than null is handed to T's Deserialize with the reader on the value's
    /// first token. If a key repeats, the later value overwrites the earlier one.
    /// </summary>
    public static Dictionary<string, T> ReadDictionary<T>(JsonReader reader, JsonConverters converters)
      where T : IFastJsonDeserializable, new() {
      if (reader.TokenType == JsonToken.Null) {
        return null;
      }
      EnsureToken(JsonToken.StartObject, reader);
      var dictionary = new Dictionary<string, T>();
      while (ReadPastComments(reader) && reader.TokenType == JsonToken.PropertyName) {
        var key = (string) reader.Value;
        ReadPastComments(reader);
        if (reader.TokenType == JsonToken.Null) {
          dictionary[key] = default(T);
        } else {
          dictionary[key] = (T) new T().Deserialize(reader, converters);
        }
      }
      // The loop stops on the first token that is not a property name, or when input ends;
      // anything other than EndObject is rejected here.
      EnsureToken(JsonToken.EndObject, reader);
      return dictionary;
    }

    public static List<string> ReadListString(JsonReader reader, JsonConverters converters) {
      if (reader.TokenType == JsonToken.Null) {
        return null;
      }
      EnsureToken(JsonToken.StartArray, reader);
      var list = new List<string>();
      // Elements go through ReadString, so a JSON null element is added as null and any non-string
      // element throws.
      while (ReadPastComments(reader) && reader.TokenType != JsonToken.EndArray) {
        list.Add(ReadString(reader, converters));
      }
      EnsureToken(JsonToken.EndArray, reader);
      return list;
    }

    public static Dictionary<string, List<string>> ReadDictionaryListString(JsonReader reader, JsonConverters converters) {
      if (reader.TokenType == JsonToken.Null) {
        return null;
      }
      EnsureToken(JsonToken.StartObject, reader);
      var dictionary = new Dictionary<string, List<string>>();
      while (ReadPastComments(reader) && reader.TokenType == JsonToken.PropertyName) {
        var key = (string) reader.Value;
        ReadPastComments(reader);
        // A null list value is stored as a null entry through ReadListString's null branch.
        dictionary[key] = ReadListString(reader, converters);
      }
      EnsureToken(JsonToken.EndObject, reader);
      return dictionary;
    }

    /// <summary>
    /// Returns true on the first token that is not a comment, and false once the reader has no more
    /// input.
    /// </summary>
    private static bool ReadPastComments(JsonReader reader) {
      while (reader.Read()) {
        if (reader.TokenType != JsonToken.Comment) {
          return true;
        }
      }
      return false;
    }
  }
}
