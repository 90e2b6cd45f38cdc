/*
 * Base class for turning an effect-tag collection into tag animations. For each tag, a subclass
 * decides whether to make an animation and on which entity, returning null to skip the tag; nulls
 * are left out of the result. CreateAnimation produces an injected EffectTagAnimation and fills in
 * the tag type and entity id.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public abstract class EffectTagAnimationFactory
    {

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        public List<EffectAnimation> CreateAnimations(int targetId, int sourceId, EffectTagCollection tags)
        {
            var animations = new List<EffectAnimation>();

            foreach (var tag in tags)
            {
                // The whole collection is passed along so a subclass can decide based on the other
                // tags present.
                EffectTagAnimation animation = CreateAnimationForTag(targetId, sourceId, tag, tags);
                if (animation != null)
                {
                    animations.Add(animation);
                }
            }

            // Empty when no tag produces an animation.
            return animations;
        }

        protected abstract EffectTagAnimation CreateAnimationForTag(int targetId, int sourceId, EffectTag tag, EffectTagCollection tags);

        protected EffectTagAnimation CreateAnimation(int targetId, EffectTag tag)
        {
            var animation = AnimationFactory.CreateEffectAnimation<EffectTagAnimation>();
            animation.Data.TagType = tag.Type;
            animation.Data.EntityId = targetId;
            return animation;
        }
    }
}
