// Stands in for FullSerializer's member and type attributes.
using System;

namespace FullSerializer
{
    /// <summary>
    /// The marked field or property is left out of serialization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class fsIgnoreAttribute : Attribute { }

    /// <summary>
    /// Names the converter that reads and writes the marked type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class fsObjectAttribute : Attribute
    {
        public Type Converter;
    }
}
