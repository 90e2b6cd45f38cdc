// Stands in for FullSerializer's fsData: one JSON value (null, bool, number, string, list or object).
using System.Collections.Generic;

namespace FullSerializer
{
    public sealed class fsData
    {
        private readonly object _value;

        public fsData() { }
        public fsData(bool value) { _value = value; }
        public fsData(double value) { _value = value; }
        public fsData(long value) { _value = value; }
        public fsData(string value) { _value = value; }
        public fsData(List<fsData> list) { _value = list; }
        public fsData(Dictionary<string, fsData> dict) { _value = dict; }

        public bool IsNull { get { return _value == null; } }
        public bool IsBool { get { return _value is bool; } }
        public bool IsDouble { get { return _value is double; } }
        public bool IsInt64 { get { return _value is long; } }
        public bool IsString { get { return _value is string; } }
        public bool IsList { get { return _value is List<fsData>; } }
        public bool IsDictionary { get { return _value is Dictionary<string, fsData>; } }

        public bool AsBool { get { return (bool)_value; } }
        /// <summary>
        /// An Int64 value reads as a double here, and a double reads as an Int64 cut toward zero
        /// (2.9 gives 2). FullSerializer's fsData throws InvalidCastException in both cases.
        /// </summary>
        public double AsDouble { get { return IsInt64 ? (long)_value : (double)_value; } }
        public long AsInt64 { get { return IsDouble ? (long)(double)_value : (long)_value; } }
        public string AsString { get { return (string)_value; } }
        public List<fsData> AsList { get { return (List<fsData>)_value; } }
        public Dictionary<string, fsData> AsDictionary { get { return (Dictionary<string, fsData>)_value; } }

        internal object RawValue { get { return _value; } }
    }
}
