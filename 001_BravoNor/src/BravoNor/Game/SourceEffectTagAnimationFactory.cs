using System;
using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Builds labels over the attacking card, only for double strike and attack changes.
    /// </summary>
    public class SourceEffectTagAnimationFactory : EffectTagAnimationFactory
    {

        protected override EffectTagAnimation CreateAnimationForTag(int targetId, int sourceId, EffectTag tag, EffectTagCollection tags)
        {
            EffectTagAnimation animation = null;
            switch (tag.Type)
            {
                case EffectTagType.EFFECT_TAG_TYPE_DOUBLE_STRIKE:
                case EffectTagType.EFFECT_TAG_TYPE_ATTACK_ADJUSTER:
                    animation = CreateAnimation(sourceId, tag);
                    break;
            }
            return animation;
        }
    }
}
