using ProtoBuf.Meta;
using System.Collections.Generic;

public sealed partial class BitSmasher : TypeModel
{
    /// <summary>
    /// Static table mapping each known type to an int key, shared across instances.
    /// </summary>
    private static readonly Dictionary<System.Type, int> knownTypes;
}
