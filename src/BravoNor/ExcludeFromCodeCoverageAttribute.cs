/*
 * Marker attribute with no members that can be placed on any code element.
 */
using System;

namespace BravoNor {
    [AttributeUsage(AttributeTargets.All)]
    public class ExcludeFromCodeCoverageAttribute : Attribute {
    }
}
