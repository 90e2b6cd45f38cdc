// Part of the Unity engine stand-in: marks an asset type whose art is not shipped, so that loading one
// gives a blank placeholder instead of nothing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class BlankPlaceholderAttribute : Attribute { }
}
