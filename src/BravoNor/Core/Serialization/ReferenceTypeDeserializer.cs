/*
 * Reads the "$type"/"$data" wrapper. The one-argument Deserialize creates a new instance named by
 * "$type" through the injected SerializedObjectCreator and then populates it. The two-argument
 * overload populates an existing object and ignores "$type". In both cases the "$data" dictionary
 * is handed to the injected Deserializer.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Serialization
{
    public class ReferenceTypeDeserializer
    {
        [Inject]
        public SerializedObjectCreator ObjectCreator { private get; set; }

        [Inject]
        public Deserializer Deserializer { private get; set; }

        public virtual object Deserialize(object serializedObject)
        {
            // Null input yields null, matching ReferenceTypeSerializer's output for a null object.
            if (serializedObject == null)
            {
                return null;
            }

            var properties = ConvertPropertiesToDictionary(serializedObject);
            var instance = ObjectCreator.CreateObject(properties);
            SetObjectProperties(instance, properties);
            return instance;
        }

        private void SetObjectProperties(object instance, IDictionary<string, object> properties)
        {
            object dataField;
            properties.TryGetValue("$data", out dataField);
            // A missing "$data" key and a null value both throw here; a present value that isn't a
            // Dictionary<string, object> throws with a separate message.
            if (dataField == null)
            {
                throw new SerializationException("Missing data key for " + instance);
            }
            
            var mapOfData = dataField as Dictionary<string, object>;
            if (mapOfData == null)
            {
                throw new SerializationException("Value for data key was not a dictionary deserializing " + instance);
            }

            Deserializer.Deserialize(instance, mapOfData);
        }

        public virtual void Deserialize(object objectToPopulate, object serializedObject)
        {
            var properties = ConvertPropertiesToDictionary(serializedObject);
            SetObjectProperties(objectToPopulate, properties);
        }
        
        private static Dictionary<string, object> ConvertPropertiesToDictionary(object serializedObject)
        {
            // Any non-dictionary throws, including null, so the two-argument overload throws on
            // null where the one-argument one returns null.
            var testDictionary = serializedObject as Dictionary<string, object>;
            if (!(serializedObject is Dictionary<string, object>))
            {
                throw new SerializationException("SerializedObject not properly serialized");
            }
            return testDictionary;
        }
    }
}
