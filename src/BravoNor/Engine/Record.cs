/*
 * A pooled record with a RecordType and a RecordKey-to-object dictionary. Typed getters supply
 * defaults for missing keys, and the values are cleared on return. CompareTo checks type, key
 * count and int values against another record. Debug text is built by RecordFormatter using an
 * entity formatter.
 */
using System.Collections.Generic;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine
{
    public class Record : Poolable
    {
        public RecordType RecordType;
        /// <summary>
        /// Values are boxed as object, so readers must ask for the exact stored type.
        /// </summary>
        private readonly Dictionary<RecordKey, object> Data = new Dictionary<RecordKey, object>();

        /// <summary>
        /// Clears only the values; RecordType keeps its last value until it is set again.
        /// </summary>
        public virtual void HandleReturnToPool(InstanceManager instanceManager)
        {
            Data.Clear();
        }

        public void SetValue<T>(RecordKey key, T value)
        {
            Data[key] = value;
        }

        public int GetInt(RecordKey key)
        {
            return GetValue(key, 0);
        }

        /// <summary>
        /// The default is -1, so a missing entity id reads as -1 rather than 0.
        /// </summary>
        public int GetEntityId(RecordKey key)
        {
            return GetValue(key, -1);
        }

        public bool GetBool(RecordKey key)
        {
            return GetValue(key, false);
        }

        public List<T> GetList<T>(RecordKey key)
        {
            if (!Data.ContainsKey(key)) return null;
            return (List<T>) Data[key];
        }

        /// <summary>
        /// Unboxing needs the exact stored type: an int read as int works, but an int read as long
        /// throws InvalidCastException. Missing keys give defaultValue.
        /// </summary>
        public T GetValue<T>(RecordKey key, T defaultValue)
        {
            if (!Data.ContainsKey(key))
            {
                return defaultValue;
            }
            return (T) Data[key];
        }

        /// <summary>
        /// Missing keys give default(T), which is 0 for int and null for reference types.
        /// </summary>
        public T GetValue<T>(RecordKey key)
        {
            if (!Data.ContainsKey(key)) return default(T);
            return (T) Data[key];
        }


        /// <summary>
        /// Returns the live dictionary, so changes made through it change this record.
        /// </summary>
        public Dictionary<RecordKey, object> GetDictionary()
        {
            return Data;
        }
        
        public string ToDebugString()
        {
            // Uses the shared formatter that prints entities by id only.
            return ToDebugString(IdOnlyEntityStringFormatter.Instance);
        }
        
        public virtual string ToDebugString(EntityStringFormatter entityFormatter)
        {
            var recordFormatter = new RecordFormatter(this, entityFormatter);
            return recordFormatter.ToString();
        }
        
        /// <summary>
        /// Compares Record to another Record. Records are the same if they have same RecordType,
        /// the same number of keys in the Record dictionary and equal integer values for those keys.
        /// </summary>
        public virtual bool CompareTo(Record otherRecord)
        {
            if (otherRecord.RecordType != RecordType)
            {
                return false;
            }
            if (otherRecord.GetDictionary().Keys.Count != Data.Keys.Count)
            {
                return false;
            }
            // Key counts match here, but the keys themselves have not been matched by name.
            return CompareIntegerValues(otherRecord);
        }

        /// <summary>
        /// Only int values are compared, and others are skipped. A key missing from otherRecord
        /// reads as 0, so this record's A=0 matches another record without A when the key counts
        /// agree. If the other record holds a non-int under an int key, the cast throws.
        /// </summary>
        private bool CompareIntegerValues(Record otherRecord)
        {
            foreach (var key in Data.Keys)
            {
                var value = Data[key];
                if (value is int)
                {
                    int intValue = otherRecord.GetValue<int>(key);
                    if ((int)value != intValue)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
