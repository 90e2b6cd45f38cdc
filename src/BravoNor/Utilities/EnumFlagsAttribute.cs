/*
 * Marker attribute for Unity property drawers; it carries no data.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    public class EnumFlagsAttribute : PropertyAttribute
    {
        public EnumFlagsAttribute()
        {
        }
    }
}
