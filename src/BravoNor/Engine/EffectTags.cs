/*
 * EffectTag wraps one EffectTagType and converts from it implicitly, so an EffectTagCollection,
 * which is a plain list of tags, accepts enum values directly. ContainsTag scans the list in
 * order.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class EffectTagCollection : List<EffectTag> {

        public bool ContainsTag(EffectTagType type) {
            foreach (EffectTag tag in this) {
                if (tag.Type == type) {
                    return true;
                }
            }

            return false;
        }
    }

    public struct EffectTag {
        public readonly EffectTagType Type;

        public static implicit operator EffectTag(EffectTagType type) {
            return new EffectTag(type);
        }

        public EffectTag(EffectTagType type) {
            Type = type;
        }

        public override string ToString() {
            return Type.ToString();
        }
    }
}
