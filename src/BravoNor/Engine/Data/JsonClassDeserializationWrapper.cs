/*
 * Wraps a FullSerializer serializer to turn objects into JSON text and back. The default
 * constructor registers a converter that writes enums as integers and reads them from either
 * integers or comma-separated names. The other constructor uses only the converters it is given.
 * Deserialize failures are logged to the injected channel logger under a persistence channel and
 * then rethrown.
 */
using FullSerializer;
using FullSerializer.Internal;
using BravoNor.Engine.Utilities;
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace BravoNor.Engine.Data
{
    public class JsonClassDeserializationWrapper
    {
        readonly fsSerializer Serializer;
        /// <summary>
        /// Set by injection and used only in the deserialize catch blocks, so it must be injected
        /// before any failing call.
        /// </summary>
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Default c-tor
        /// </summary>
        public JsonClassDeserializationWrapper()
        {
            Serializer = new fsSerializer();

            // This is the only converter added here, so every enum goes through it on both write
            // and read.
            var enumAsIntSerializer = new EnumAsIntSerializer();
            Serializer.AddConverter(enumAsIntSerializer);
        }

        /// <summary>
        /// C-tor using the given converters
        /// </summary>
        public JsonClassDeserializationWrapper(IEnumerable<fsBaseConverter> converters)
        {
            Serializer = new fsSerializer();

            // The enum-as-int converter is not added in this constructor, so enums are not forced
            // to integers unless the given converters include one.
            foreach(var converter in converters)
            {
                Serializer.AddConverter(converter);
            }
        }

        public virtual string Serialize(Type type, object value)
        {
            fsData data;
            Serializer.TrySerialize(type, value, out data);

            // Compact output with no indentation; SerializePretty follows the same path but prints
            // indented JSON.
            return fsJsonPrinter.CompressedJson(data);
        }

        public virtual string Serialize<T>(object value)
        {
            return Serialize(typeof(T), value);
        }

        public virtual string SerializePretty(Type type, object value)
        {
            fsData data;
            Serializer.TrySerialize(type, value, out data);
            return fsJsonPrinter.PrettyJson(data);
        }

        public virtual object Deserialize(Type type, string serializedState)
        {
            try
            {
                fsData data = fsJsonParser.Parse(serializedState);
                object deserialized = null;
                // AssertSuccess turns a failed result into an exception, so conversion failures
                // reach the same catch block as parse errors.
                Serializer.TryDeserialize(data, type, ref deserialized).AssertSuccess();
                return deserialized;
            }
            catch (Exception ex)
            {
                ChannelLogger.LogError("PERSISTENCE",
                        string.Format("Unabled to Deserialized. Type:{0}, serializedState:{1}, Exception:{2}", type, serializedState, ex));
                // Rethrows the original exception after logging, so callers still see the failure
                // with its stack.
                throw;
            }
        }

        public virtual void DeserializeInto<T>(string serializedState, ref T deserializeTarget)
        {
            try
            {
                fsData data = fsJsonParser.Parse(serializedState);
                Serializer.TryDeserialize(data, ref deserializeTarget).AssertSuccess();
            }
            catch (Exception ex)
            {
                ChannelLogger.LogError("PERSISTENCE",
                        string.Format("Unabled to Deserialized. Target:{0}, serializedState:{1}, Exception:{2}", deserializeTarget, serializedState, ex));
                throw;
            }
        }

        public virtual T Deserialize<T>(string serializedState) where T : new()
        {
            // Requires a parameterless constructor; the new instance is filled through
            // DeserializeInto, which logs and rethrows on failure.
            T deserialized = new T();
            DeserializeInto(serializedState, ref deserialized);
            return deserialized;
        }
        public class EnumAsIntSerializer : fsConverter
        {
            public override bool CanProcess(Type type)
            {
                return fsPortableReflection.Resolve(type).IsEnum;
            }

            public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
            {
                // Writes the enum's integer value as a JSON number; for example a member whose
                // value is 4 is written as 4.
                serialized = new fsData((long)(int)instance);
                return fsResult.Success;
            }

            public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
            {
                if (data.IsString)
                {
                    // This is a string of enumeration categories, which we'll convert into the
                    // enum by combining (bitwise or) the data.
                    var state = data.AsString;
                    // The string is split on commas with empty pieces dropped but nothing trimmed,
                    // so "A, B" looks up " B" and fails.
                    var split = state.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    long enumData = 0;
                    foreach (var enumString in split)
                    {
                        // Enums need to be exactly specified in the storage type
                        if (!ArrayContains(Enum.GetNames(storageType), enumString))
                        {
                            return fsResult.Fail("Cannot find enum name " + enumString + " on type " + storageType);
                        }

                        // The value of each matched name is widened to long and OR-ed in; for
                        // example "Read,Write" with values 1 and 2 gives 3.
                        object result = Convert.ChangeType(Enum.Parse(storageType, enumString), typeof(long));
                        if (result != null)
                        {
                            long value = (long)result;
                            enumData |= value;
                        }
                        else
                        {
                            return fsResult.Fail("Null after change type.");
                        }
                    }

                    // An empty string yields no names and therefore the enum's zero value.
                    instance = Enum.ToObject(storageType, enumData);
                    return fsResult.Success;
                }

                if (data.IsInt64)
                {
                    // Numeric input is narrowed to int before conversion, so a value outside the
                    // int range wraps.
                    var intValue = (int)data.AsInt64;
                    instance = Enum.ToObject(storageType, intValue);
                    return fsResult.Success;
                }

                // Any other JSON kind, such as a float, a boolean or null, fails the read.
                return fsResult.Fail("EnumConverter encountered an unknown JSON data type");
            }

            /// <summary>
            /// Linear scan with default equality, which for strings is an ordinal, case-sensitive
            /// match.
            /// </summary>
            private static bool ArrayContains<T>(IEnumerable<T> values, T value)
            {
                foreach (T t in values)
                {
                    if (EqualityComparer<T>.Default.Equals(t, value))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
