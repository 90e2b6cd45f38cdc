/*
 * Makes tag labels on the target entity. Unhurtable anywhere in the collection suppresses every
 * label. Otherwise Buffed and Weakened always get one, Armored only when Buffed is absent, and
 * other tags none. For example, {Armored, Buffed} yields only the Buffed label, while {Armored,
 * Weakened} yields both.
 */
using BravoNor.Engine;

namespace BravoNor.Game {
    /// <summary>
    /// Builds labels for the card that was hit; an unhurtable target gets no label for any tag.
    /// </summary>
    public class TargetEffectTagAnimationFactory : EffectTagAnimationFactory
    {
        protected override EffectTagAnimation CreateAnimationForTag(int targetId, int sourceId, EffectTag tag, EffectTagCollection tags) {
            // Checked against the whole collection for each tag, so one Unhurtable tag blocks
            // every label in the set.
            bool isShielded = tags.ContainsTag(EffectTagType.Unhurtable);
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
                case EffectTagType.Armored:
                    animation = CreateArmoredAnimation(targetId, tag, tags);
                    break;
                case EffectTagType.Buffed:
                case EffectTagType.Weakened:
                    animation = CreateAnimation(targetId, tag);
                    break;
            }
            return animation;
        }

        private EffectTagAnimation CreateArmoredAnimation(int targetId, EffectTag tag, EffectTagCollection tags)
        {
            // Armored gives way to Buffed: with both present, only the Buffed tag produces a
            // label.
            bool isBuffed = tags.ContainsTag(EffectTagType.Buffed);
            if (!isBuffed)
            {
                return CreateAnimation(targetId, tag);
            }
            return null;
        }
    }
}
