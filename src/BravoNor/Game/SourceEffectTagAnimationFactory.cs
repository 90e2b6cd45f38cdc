/*
 * Makes tag animations placed on the source entity, and only for ExtraAttack and AttackOverride
 * tags; every other tag returns null and is left out. The target id is not used.
 */
using System;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class SourceEffectTagAnimationFactory : EffectTagAnimationFactory
    {

        protected override EffectTagAnimation CreateAnimationForTag(int targetId, int sourceId, EffectTag tag, EffectTagCollection tags)
        {
            EffectTagAnimation animation = null;
            switch (tag.Type)
            {
                case EffectTagType.ExtraAttack:
                case EffectTagType.AttackOverride:
                    animation = CreateAnimation(sourceId, tag);
                    break;
            }
            return animation;
        }
    }
}
