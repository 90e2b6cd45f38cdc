using BravoNor.Engine;

namespace BravoNor.Game {
    /// <summary>
    /// Builds labels for the card that was hit; a shielded target gets no label for any tag.
    /// </summary>
    public class TargetEffectTagAnimationFactory : EffectTagAnimationFactory
    {
        protected override EffectTagAnimation CreateAnimationForTag(int targetId, int sourceId, EffectTag tag, EffectTagCollection tags) {
            bool isShielded = tags.ContainsTag(EffectTagType.EFFECT_TAG_TYPE_SHIELDED);
            if (!isShielded)
            {
                return CreateTargetAnimation(targetId, tag, tags);
            }
            return null;
        }

        private EffectTagAnimation CreateTargetAnimation(int targetId, EffectTag tag, EffectTagCollection tags)
        {
            EffectTagAnimation animation = null;
            switch (tag.Type) {
                case EffectTagType.EFFECT_TAG_TYPE_ARMORED:
                    animation = CreateArmoredAnimation(targetId, tag, tags);
                    break;
                case EffectTagType.EFFECT_TAG_TYPE_BUFFED:
                case EffectTagType.EFFECT_TAG_TYPE_WEAKENED:
                    animation = CreateAnimation(targetId, tag);
                    break;
            }
            return animation;
        }

        /// <summary>
        /// Armor gets no label when the target is also buffed, which keeps two labels from showing
        /// for one hit.
        /// </summary>
        private EffectTagAnimation CreateArmoredAnimation(int targetId, EffectTag tag, EffectTagCollection tags)
        {
            bool isBuffed = tags.ContainsTag(EffectTagType.EFFECT_TAG_TYPE_BUFFED);
            if (!isBuffed)
            {
                return CreateAnimation(targetId, tag);
            }
            return null;
        }
    }
}
