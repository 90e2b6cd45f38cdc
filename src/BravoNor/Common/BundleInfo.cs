/*
 * Holds two strings, Ex and Bn, and moves them to and from a binary stream and JSON. The binary
 * form is Ex then Bn, each in BinarySerializationUtil's null-flagged string format. JSON reading
 * walks one object and hands each property to DeserializeProperty, while JSON writing emits only
 * the fields that are not null.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using FastJsonSerializer;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace BravoNor.Common {
  public class BundleInfo : IBinarySerializable, IFastJsonDeserializable, IFastJsonSerializable {

    public string Ex;
    public string Bn;

    /// <summary>
    /// Read must consume the fields in this same order, Ex before Bn. With Ex "a" and Bn null, the
    /// body is a flag, length 1 and 'a', then a single null flag: four bytes in all.
    /// </summary>
    public virtual void Write(BinaryWriter writer) {

      BinarySerializationUtil.WriteString(writer, this.Ex);
      BinarySerializationUtil.WriteString(writer, this.Bn);

    }

    public virtual void Read(BinaryReader reader) {

      this.Ex = BinarySerializationUtil.ReadString(reader);
      this.Bn = BinarySerializationUtil.ReadString(reader);

    }

    public virtual int TypeCode {

      get {
 return (int) BinarySerializationUtil.BinarySerializationFactory.TypeCode.BravoNor_Common_BundleInfo;
 }
    }

    public virtual object Deserialize(JsonReader reader, JsonConverters converters = null) {
      if (reader.TokenType == JsonToken.None) {
        reader.Read();
      }

      ReaderUtil.EnsureToken(JsonToken.StartObject, reader);
      while (reader.Read()) {
        switch (reader.TokenType) {
          case JsonToken.PropertyName: {
            // Upper-casing the name lets "ex", "Ex" and "EX" all reach the same case in
            // DeserializeProperty.
            var propertyName = ((string)reader.Value).ToUpper();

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


    /// <summary>
    /// Called with the reader on a property name. A handled case reads its value and returns true;
    /// anything else returns false and leaves the reader in place for the caller's Skip.
    /// </summary>
    protected virtual bool DeserializeProperty(string propertyName, JsonReader reader, JsonConverters converters) {
      switch (propertyName) {

        case "EX": {
          reader.Read();
          this.Ex = ReaderUtil.ReadString(reader, converters);
          break;
        }
        case "BN": {
          reader.Read();
          this.Bn = ReaderUtil.ReadString(reader, converters);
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

      if (this.Ex != null) {
        writer.WritePropertyName("Ex");
        writer.WriteValue(Ex);
      }
      if (this.Bn != null) {
        writer.WritePropertyName("Bn");
        writer.WriteValue(Bn);
      }
    }
  }
}
