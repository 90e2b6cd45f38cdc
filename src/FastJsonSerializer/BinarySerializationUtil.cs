/*
 * Reads and writes values on BinaryReader and BinaryWriter streams, where each nullable value is
 * preceded by a one-byte null flag. An IBinarySerializable object is written as flag, Int32 type
 * code, then its own fields. On read, that code goes through BinarySerializationFactory to build
 * an empty instance, which then reads its fields. Lists and dictionaries write flag, Int32 count,
 * then elements through default or caller-supplied element writers. Readers must use the matching
 * element reader, because nothing in the stream describes the element layout. Boxed primitives and
 * strings use System.TypeCode numbers as their code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace FastJsonSerializer {
  public static class BinarySerializationUtil {

    /// <summary>
    /// Reads the four bytes that WriteEnum produces and unboxes them as T.
    /// </summary>
    public static T ReadEnum<T>(BinaryReader reader) where T : struct, IConvertible {
      var value = reader.ReadInt32();
      return (T)(object)value;
    }

    public static Int16 ReadInt16(BinaryReader reader) {
      return reader.ReadInt16();
    }

    public static int ReadInt32(BinaryReader reader) {
      return reader.ReadInt32();
    }

    public static Int64 ReadInt64(BinaryReader reader) {
      return reader.ReadInt64();
    }

    public static Boolean ReadBoolean(BinaryReader reader) {
      return reader.ReadBoolean();
    }

    public static T ReadObject<T>(BinaryReader reader)
      where T : class, IBinarySerializable {
      return ReadObject<T>(reader, existingInstance: null);
    }

    /// <summary>
    /// The Int32 type code after the null flag is always consumed. When existingInstance is given,
    /// it receives the fields and the code only moves the stream along; otherwise the factory
    /// builds a fresh instance for that code.
    /// </summary>
    public static T ReadObject<T>(BinaryReader reader, T existingInstance)
      where T : class, IBinarySerializable {
      if (ReadNullMarker(reader))
        return null;

      var typeCode = reader.ReadInt32();
      T target = existingInstance != null ? existingInstance :
        (T) BinarySerializationFactory.CreateInstance(typeCode);

      target.Read(reader);

      return target;
    }


    /// <summary>
    /// Reads values written by WriteObject(BinaryWriter, object). The code here is a
    /// System.TypeCode number, and all of those lie far below the factory's 1000-based codes. Any
    /// code outside the listed primitives and String throws ArgumentException.
    /// </summary>
    public static object ReadObject(BinaryReader reader) {
      if (ReadNullMarker(reader)) {
        return null;
      }

      var typeCode = reader.ReadInt32();

      switch (typeCode) {
        case (int) TypeCode.Boolean: return reader.ReadBoolean();
        case (int) TypeCode.Int16: return reader.ReadInt16();
        case (int) TypeCode.Int32: return reader.ReadInt32();
        case (int) TypeCode.Int64: return reader.ReadInt64();
        case (int) TypeCode.UInt16: return reader.ReadUInt16();
        case (int) TypeCode.UInt32: return reader.ReadUInt32();
        case (int) TypeCode.UInt64: return reader.ReadUInt64();
        case (int) TypeCode.SByte: return reader.ReadSByte();
        case (int) TypeCode.Byte: return reader.ReadByte();
        case (int) TypeCode.Char: return reader.ReadChar();
        case (int) TypeCode.Single: return reader.ReadSingle();
        case (int) TypeCode.Double: return reader.ReadDouble();
        case (int) TypeCode.Decimal: return reader.ReadDecimal();
        case (int) TypeCode.String: return ReadString(reader);
        default:
          throw new ArgumentException(
            $"ReadObject: type code {typeCode} is not supported");
      }
    }

    public static T ReadObjectFactory<T>(BinaryReader reader,
                                         Func<BinaryReader, T> readFactory,
                                         T existingInstance = null)
      where T : class, IBinarySerializable {

      if (ReadNullMarker(reader)) {
        return null;
      }

      // readFactory is called whenever the flag is not null, so any bytes it reads are consumed
      // even when existingInstance then replaces its result.
      var instance = readFactory(reader);

      // overwrite instance if present.
      if (existingInstance != null) instance = existingInstance;

      instance.Read(reader);

      return instance;
    }

    public static Single ReadSingle(BinaryReader reader) {
      return reader.ReadSingle();
    }

    public static String ReadString(BinaryReader reader) {
      // Reads the null flag first, then the length-prefixed string that BinaryWriter.Write(string)
      // produces.
      return ReadNullMarker(reader) ? null : reader.ReadString();
    }

    /// <summary>
    /// Layout is null flag, Int32 count, then each key and value through WriteObject, so every
    /// entry also carries its own flag and type code. ReadDictionary&lt;K, V&gt; reads this back.
    /// </summary>
    public static void WriteDictionary<K, V>(BinaryWriter writer,
                                             Dictionary<K, V> dictionary)
      where K : IBinarySerializable where V : IBinarySerializable {
      if (WriteNullMarker(writer, dictionary)) {
        return;
      }

      var count = dictionary.Count;

      writer.Write(count);

      foreach (var pair in dictionary) {
        WriteObject(writer, pair.Key);
        WriteObject(writer, pair.Value);
      }
    }

    public static void WriteDictionary<K, V>(BinaryWriter writer,
                                             Action<BinaryWriter, K> keyWriter,
                                             Action<BinaryWriter, V> valueWriter,
                                             Dictionary<K, V> dictionary) {
      if (WriteNullMarker(writer, dictionary)) {
        return;
      }

      var count = dictionary.Count;

      writer.Write(count);

      foreach (var pair in dictionary) {
        keyWriter(writer, pair.Key);
        valueWriter(writer, pair.Value);
      }
    }

    /// <summary>
    /// The WriteObject delegate binds to the object overload, so values must be primitives, decimal
    /// or strings. Any other value, including an IBinarySerializable, throws ArgumentException.
    /// </summary>
    public static void WriteDictionary(BinaryWriter writer, Dictionary<string, object> dictionary) {
      WriteDictionary(writer, WriteString, WriteObject, dictionary);
    }


    public static void WriteEnum<T>(BinaryWriter writer, T value)
      where T : struct, IConvertible {
      // Stores the enum as a four-byte Int32, which is the size ReadEnum reads.
      var asInt32 = value.ToInt32(CultureInfo.InvariantCulture.NumberFormat);
      writer.Write(asInt32);
    }

    /// <summary>
    /// Layout is null flag, Int32 count, then whatever elementWriter emits for each element, with
    /// no separators. The reader must therefore use a matching element reader.
    /// </summary>
    public static void WriteList<T>(BinaryWriter writer,
                                    Action<BinaryWriter, T> elementWriter,
                                    IList<T> list) {
      if (WriteNullMarker(writer, list)) return;

      var count = list.Count;
      writer.Write(count);

      for (var i = 0; i < list.Count; i++) {
        var element = list[i];
        elementWriter(writer, element);
      }
    }

    public static void WriteList<T>(BinaryWriter writer, IList<T> list)
      where T : class, IBinarySerializable {
      if (WriteNullMarker(writer, list)) return;

      var count = list.Count;
      writer.Write(count);

      for (var i = 0; i < list.Count; i++) {
        var element = list[i];
        BinarySerializationUtil.WriteObject(writer, element);
      }
    }

    /// <summary>
    /// Elements are raw four-byte values with no per-element flag, matching ReadListInt32. For
    /// example, [1, 2] takes 1 + 4 + 8 = 13 bytes.
    /// </summary>
    public static void WriteListInt32(BinaryWriter writer, IList<Int32> list) {
      if (WriteNullMarker(writer, list)) return;

      var count = list.Count;
      writer.Write(count);

      for (var i = 0; i < list.Count; i++) {
        var element = list[i];
        writer.Write(element);
      }
    }

    public static void WriteListSingle(BinaryWriter writer, IList<Single> list) {
      if (WriteNullMarker(writer, list)) return;

      var count = list.Count;
      writer.Write(count);

      for (var i = 0; i < list.Count; i++) {
        var element = list[i];
        writer.Write(element);
      }
    }

    public static void WriteListString(BinaryWriter writer, IList<String> list) {
      WriteList(writer, WriteString, list);
    }

    /// <summary>
    /// Layout is null flag, the instance's TypeCode, then the fields from its own Write;
    /// ReadObject&lt;T&gt; reverses this through the factory.
    /// </summary>
    public static void WriteObject(BinaryWriter writer, IBinarySerializable instance) {
      if (WriteNullMarker(writer, instance)) {
        return;
      }

      writer.Write(instance.TypeCode);
      instance.Write(writer);
    }

    /// <summary>
    /// The code is Type.GetTypeCode of the runtime type, written before the value so that
    /// ReadObject(BinaryReader) can pick the matching read. Any other code, such as Object or
    /// DateTime, throws ArgumentException.
    /// </summary>
    public static void WriteObject(BinaryWriter writer, object instance) {
      if (WriteNullMarker(writer, instance)) {
        return;
      }

      var typeCode = System.Type.GetTypeCode(instance.GetType());

      writer.Write((int) typeCode);

      switch (typeCode) {
        case TypeCode.Boolean:
          writer.Write((Boolean) instance);
          break;
        case TypeCode.Int16:
          writer.Write((Int16) instance);
          break;
        case TypeCode.Int32:
          writer.Write((Int32) instance);
          break;
        case TypeCode.Int64:
          writer.Write((Int64) instance);
          break;
        case TypeCode.UInt16:
          writer.Write((UInt16) instance);
          break;
        case TypeCode.UInt32:
          writer.Write((UInt32) instance);
          break;
        case TypeCode.UInt64:
          writer.Write((UInt64) instance);
          break;
        case TypeCode.SByte:
          writer.Write((SByte) instance);
          break;
        case TypeCode.Byte:
          writer.Write((Byte) instance);
          break;
        case TypeCode.Char:
          writer.Write((Char) instance);
          break;
        case TypeCode.Single:
          writer.Write((Single) instance);
          break;
        case TypeCode.Decimal:
          writer.Write((Decimal) instance);
          break;
        case TypeCode.Double:
          writer.Write((Double) instance);
          break;
        case TypeCode.String:
          WriteString(writer, (String) instance);
          break;
        default:
          throw new ArgumentException(
            $"WriteObject: type {instance.GetType()} is not supported, instance {instance}");
      }
    }

    /// <summary>
    /// These wrappers go through WriteObject(object), so the output carries a null flag and type
    /// code ahead of the value. For example, WriteInt32(5) writes 1 + 4 + 4 = 9 bytes, in the form
    /// that ReadObject(BinaryReader) reads.
    /// </summary>
    public static void WriteBoolean(BinaryWriter writer, Boolean instance) {
      WriteObject(writer, instance);
    }

    public static void WriteInt16(BinaryWriter writer, Int16 instance) {
      WriteObject(writer, instance);
    }

    public static void WriteUInt16(BinaryWriter writer, UInt16 instance) {
      WriteObject(writer, instance);
    }

    public static void WriteInt32(BinaryWriter writer, Int32 instance) {
      WriteObject(writer, instance);
    }

    public static void WriteUInt32(BinaryWriter writer, UInt32 instance) {
      WriteObject(writer, instance);
    }

    public static void WriteInt64(BinaryWriter writer, Int64 instance) {
      WriteObject(writer, instance);
    }

    public static void WriteUInt64(BinaryWriter writer, UInt64 instance) {
      WriteObject(writer, instance);
    }

    public static void WriteFloat(BinaryWriter writer, Single instance) {
      WriteObject(writer, instance);
    }

    public static void WriteDouble(BinaryWriter writer, Double instance) {
      WriteObject(writer, instance);
    }

    public static void WriteString(BinaryWriter writer, String instance) {
      if (WriteNullMarker(writer, instance)) return;

      writer.Write(instance);
    }

    /// <summary>
    /// One bool byte precedes every nullable value: true means null and nothing follows, false
    /// means the value follows.
    /// </summary>
    private const Boolean NOT_NULL_MARKER = false;
    private const Boolean NULL_MARKER = true;

    private static Boolean ReadNullMarker(BinaryReader reader) {
      return NULL_MARKER == reader.ReadBoolean();
    }


    /// <summary>
    /// Returns true when the instance is null, so callers can return at once without writing
    /// anything more.
    /// </summary>
    private static Boolean WriteNullMarker(BinaryWriter writer, object instance) {
      if (instance == null) {
        writer.Write(NULL_MARKER);
        return true;
      } else {
        writer.Write(NOT_NULL_MARKER);
        return false;
      }
    }

    /// <summary>
    /// Maps the Int32 type codes stored by WriteObject back to new empty instances. Each enum
    /// member, its case below and the matching class's TypeCode property must carry the same
    /// number, or reads build the wrong type.
    /// </summary>
    public static class BinarySerializationFactory {

      public enum TypeCode {
        BravoNor_Common_BundleInfo = 1000,
        BravoNor_Common_AssetPathsManifest = 1001,
        BravoNor_Social_FriendRankData = 1002,
        BravoNor_Social_FriendRankDataMap = 1003,
      }

      public static IBinarySerializable CreateInstance(int typeCode) {
        switch (typeCode) {
          case 1000:
            return new BravoNor.Common.BundleInfo();
          case 1001:
            return new BravoNor.Common.AssetPathsManifest();
          case 1002:
            return new BravoNor.Social.FriendRankData();
          case 1003:
            return new BravoNor.Social.FriendRankDataMap();
          default:
            // An unknown code raises BinarySerializationException instead of returning null.
            throw new
              BinarySerializationException(
                $"BinarySerializationFactory.CreateInstance: unsupported type code {typeCode}");
        }
      }
    }

    public class SerializeationToken {
      /// <summary>
      /// Each constant is a distinct single bit, so they can be combined and tested as flags.
      /// </summary>
      public const int BEGIN_OBJECT = 0x2;
      public const int END_OBJECT = 0x4;
      public const int BEGIN_PROPERTY = 0x8;
      public const int END_PROPERTY = 0x10;
    }
    public static Dictionary<string, object> ReadDictionary(BinaryReader reader) {
      // Counterpart of WriteDictionary(BinaryWriter, Dictionary<string, object>), reading string
      // keys and boxed primitive or string values.
      return ReadDictionary(reader, ReadString, ReadObject, existingValue: null);
    }

    public static Dictionary<K, V> ReadDictionary<K, V>(BinaryReader reader,
                                                        IDictionary<K, V> existingValue = null)
      where K : class, IBinarySerializable where V : class, IBinarySerializable {
      return ReadDictionary(reader, ReadObject<K>, ReadObject<V>, existingValue);
    }

    /// <summary>
    /// Any existingValue entries are copied into a new dictionary first, leaving existingValue
    /// itself untouched; a key from the stream that is already present then replaces the old value.
    /// For example, existing {a:1, b:2} and stream {b:5, c:6} give {a:1, b:5, c:6}, and a key
    /// repeated within the stream keeps its last value.
    /// </summary>
    public static Dictionary<K, V> ReadDictionary<K, V>(BinaryReader reader,
                                                        Func<BinaryReader, K> keyReader,
                                                        Func<BinaryReader, V> valueReader,
                                                        IDictionary<K, V> existingValue = null) {
      if (ReadNullMarker(reader)) {
        return null;
      }

      var count = reader.ReadInt32();

      Dictionary<K, V> result;

      if ((existingValue != null) && (existingValue.Count != 0)) {
        result = new Dictionary<K, V>(count);

        foreach (var pair in existingValue) {
          result.Add(pair.Key, pair.Value);
        }
      } else {
        result = new Dictionary<K, V>(count);
      }

      for (var i = 0; i < count; i++) {
        var key = keyReader(reader);
        var value = valueReader(reader);

        if (result.ContainsKey(key)) result[key] = value;
        else result.Add(key, value);
      }

      return result;
    }

    public static Dictionary<string, V> ReadDictionaryString<K,V>(BinaryReader reader,
                                                                  Func<BinaryReader, V> valueReader) where V : class, IBinarySerializable {
      return ReadDictionary(reader, ReadString, valueReader, null);
    }

    /// <summary>
    /// Elements from existingValue come first and the stream's elements are appended, so existing
    /// [1, 2] with stream [3] gives [1, 2, 3]. A null flag returns null and ignores existingValue.
    /// </summary>
    public static List<T> ReadList<T>(BinaryReader reader,
                                      Func<BinaryReader, T> elementReader,
                                      IEnumerable<T> existingValue = null) {
      if (ReadNullMarker(reader)) return null;

      var count = reader.ReadInt32();
      var result = (existingValue != null)
        ? new List<T>(existingValue)
        : new List<T>(count);

      for (var i = 0; i < count; i++) {
        var element = elementReader(reader);
        result.Add(element);
      }

      return result;
    }

    /// <summary>
    /// Each element goes through ReadObject&lt;T&gt;, so it carries its own null flag and type code
    /// and may come back null.
    /// </summary>
    public static List<T> ReadList<T>(BinaryReader reader,
                                      IEnumerable<T> existingValue = null) where T : class, IBinarySerializable {
      return ReadList(reader, ReadObject<T>, existingValue);
    }

    public static List<string> ReadListString(BinaryReader reader) {
      return ReadList<string>(reader, ReadString, null);
    }
    /// <summary>
    /// Pairs with WriteListInt32, reading raw four-byte elements through ReadInt32 with no
    /// per-element flag.
    /// </summary>
    public static List<int> ReadListInt32(BinaryReader reader,
                                          IEnumerable<Int32> existingValue = null) {
      return ReadList(reader, ReadInt32, existingValue);
    }


    public static List<Single> ReadListSingle(BinaryReader reader,
                                              IEnumerable<Single> existingValue = null) {
      return ReadList<float>(reader, ReadSingle, existingValue);
    }

    public static List<string> ReadListString(BinaryReader reader, IList<string> existingValue) {
      return ReadList(reader, ReadString, existingValue);
    }
  }
}
