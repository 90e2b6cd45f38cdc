// Stands in for FullSerializer's converter bases: a converter reads and writes values of the
// types it handles, calling back into its fsSerializer for their members.
using System;
using System.Collections.Generic;

namespace FullSerializer
{
    public abstract class fsBaseConverter
    {
        public fsSerializer Serializer;

        public virtual object CreateInstance(fsData data, Type storageType)
        {
            return Activator.CreateInstance(storageType, true);
        }

        public abstract fsResult TrySerialize(object instance, out fsData serialized, Type storageType);

        public abstract fsResult TryDeserialize(fsData data, ref object instance, Type storageType);
    }

    /// <summary>
    /// A converter chosen by asking it whether it handles a type.
    /// </summary>
    public abstract class fsConverter : fsBaseConverter
    {
        public abstract bool CanProcess(Type type);
    }

    /// <summary>
    /// A converter for exactly one model type, written as a JSON object.
    /// </summary>
    public abstract class fsDirectConverter : fsBaseConverter
    {
        public abstract Type ModelType { get; }
    }

    public abstract class fsDirectConverter<TModel> : fsDirectConverter
    {
        public override Type ModelType { get { return typeof(TModel); } }

        public sealed override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
        {
            var serializedDictionary = new Dictionary<string, fsData>();
            var result = DoSerialize((TModel)instance, serializedDictionary);
            serialized = new fsData(serializedDictionary);
            return result;
        }

        public sealed override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
        {
            if (!data.IsDictionary)
            {
                return fsResult.Fail("Expected an object for " + typeof(TModel) + " but got " + data.RawValue);
            }
            var model = (TModel)(instance ?? CreateInstance(data, storageType));
            var result = DoDeserialize(data.AsDictionary, ref model);
            instance = model;
            return result;
        }

        protected abstract fsResult DoSerialize(TModel model, Dictionary<string, fsData> serialized);

        protected abstract fsResult DoDeserialize(Dictionary<string, fsData> data, ref TModel model);

        protected fsResult SerializeMember<TMember>(Dictionary<string, fsData> data, string name, TMember value)
        {
            fsData memberData;
            var result = Serializer.TrySerialize(typeof(TMember), value, out memberData);
            if (result.Succeeded) data[name] = memberData;
            return result;
        }

        protected fsResult DeserializeMember<TMember>(Dictionary<string, fsData> data, string name, out TMember value)
        {
            fsData memberData;
            if (!data.TryGetValue(name, out memberData))
            {
                value = default(TMember);
                return fsResult.Fail("Unable to find member \"" + name + "\"");
            }
            object storage = null;
            var result = Serializer.TryDeserialize(memberData, typeof(TMember), ref storage);
            value = storage == null ? default(TMember) : (TMember)storage;
            return result;
        }
    }
}
