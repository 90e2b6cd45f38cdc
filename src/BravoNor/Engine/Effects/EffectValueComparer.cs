/*
 * Lets hashed collections keyed by EffectValue compare keys with == and hash each key by its
 * integer value.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Effects
{
    public class EffectValueComparer : IEqualityComparer<EffectValue>
    {
        public bool Equals (EffectValue x, EffectValue y)
        {
            return x == y;
        }

        public int GetHashCode (EffectValue obj)
        {
            return (int) obj;
        }
    }
}
