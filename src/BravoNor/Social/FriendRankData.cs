/*
 * Pairs an Int32 rank with a persona id string, converts both to and from a binary stream and
 * JSON, and sorts by rank and then by id. JSON reading uses the same object walk and
 * case-insensitive name matching as BundleInfo. Rank is always written, and PersonaId only when it
 * is set.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using FastJsonSerializer;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace BravoNor.Social {
  [Serializable]
  public class FriendRankData : IBinarySerializable, IFastJsonDeserializable, IFastJsonSerializable,
                                IComparable<FriendRankData> {

    public Int32 Rank;
    public String PersonaId;

#region IBinarySerializable implementation

    public virtual void Write(BinaryWriter writer) {

      // Rank is a raw four-byte Int32 with no null flag, followed by the flagged PersonaId string,
      // and Read must consume them in this order.
      writer.Write(this.Rank);
      BinarySerializationUtil.WriteString(writer, this.PersonaId);

    }

    public virtual void Read(BinaryReader reader) {

      this.Rank = reader.ReadInt32();
      this.PersonaId = BinarySerializationUtil.ReadString(reader);

    }

    public virtual int TypeCode {

      get {
        return (int) BinarySerializationUtil.BinarySerializationFactory
                                   .TypeCode.BravoNor_Social_FriendRankData;
      }
    }
#endregion

#region IFastJsonSerializable implementation

    public virtual object Deserialize(JsonReader reader, JsonConverters converters = null) {
      if (reader.TokenType == JsonToken.None) {
        reader.Read();
      }

      ReaderUtil.EnsureToken(JsonToken.StartObject, reader);
      while (reader.Read()) {
        switch (reader.TokenType) {
          case JsonToken.PropertyName: {
            var propertyName = ((string)reader.Value).ToUpperInvariant();

            if (!this.DeserializeProperty(propertyName, reader, converters))
              reader.Skip();
            break;
          }

          case JsonToken.EndObject: {
            return this;
          }

          case JsonToken.Comment: break;

          default:
            throw new JsonSerializationException(
              $"Unexpected token when deserializing object: {reader.TokenType}. {ReaderUtil.GetPositionInSource(reader)}");
        }
      }

      throw new JsonSerializationException("Unexpected end when deserializing object.");
    }

    protected virtual bool DeserializeProperty(string propertyName, JsonReader reader, JsonConverters converters) {
      switch (propertyName) {

        case "RANK": {
          reader.Read();
          // Convert.ToInt32 turns the reader's boxed number into Int32; JSON integers arrive as
          // Int64. A JSON null gives 0, and a value beyond the Int32 range throws
          // OverflowException.
          this.Rank = System.Convert.ToInt32(reader.Value);
          break;
        }

        case "PERSONAID": {
          reader.Read();
          this.PersonaId = ReaderUtil.ReadString(reader, converters);
          break;
        }

        default: {
          return false;
        }
      }

      return true;
    }

    public virtual void Serialize(JsonWriter writer) {
      writer.WriteStartObject();
      SerializeProperties(writer);
      writer.WriteEndObject();
    }

    protected virtual void SerializeProperties(JsonWriter writer) {

      // Rank has no null state, so it is always written, even when it is 0.
      writer.WritePropertyName("Rank");
      writer.WriteValue(this.Rank);

      if (this.PersonaId != null) {
        writer.WritePropertyName("PersonaId");
        writer.WriteValue(PersonaId);
      }

    }

#endregion

    /// <summary>
    /// Sorts ascending by Rank, with ties broken by ordinal comparison of PersonaId, where null
    /// sorts first. For ranks 3 and 3 with ids "b" and "a", the rank difference is 0 and "b"
    /// compares greater, so it sorts after.
    /// </summary>
    public int CompareTo(FriendRankData other) {
      var rankDiff = Rank.CompareTo(other.Rank);
      return rankDiff != 0
        ? rankDiff
        : String.CompareOrdinal(PersonaId, other.PersonaId);
    }
  }
}
