/*
 * Sequenced animation whose steps come from an AnimationEventAction.
 */
using BravoNor.Common;
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Game
{
  /// <summary>
  /// The particle animation is always added first, followed by exactly one reaction animation.
  /// </summary>
  public class EventActionSequencedEffectAnimation : SequencedEffectAnimation
  {
    AnimationEventAction AnimationEventAction;
    public EventActionSequencedEffectAnimation(SoundEventExecutor soundExecutor) : base(soundExecutor)
    {
    }

    /// <summary>
    /// Each call appends more steps, so calling it twice queues both sets.
    /// </summary>
    public void SetAnimationEventAction(AnimationEventAction animationEventAction)
    {
      AnimationEventAction = animationEventAction;
      EffectAnimation particleAnimation = AnimationEventAction.RetrieveFactoryAndCreateParticle(AnimationEventAction.EventData.EventType);
      AddAnimation(particleAnimation);

      // With ApplyTargetReaction the event type's target reaction is added. Otherwise the extra
      // target-reaction animation is added in its place.
      if(AnimationEventAction.EventData.ApplyTargetReaction)
      {
        EffectAnimation targetAnimation = AnimationEventAction.CreateTargetReactionAnimation(AnimationEventAction.EventData.EventType);
        AddAnimation(targetAnimation);
      }
      else
      {
        EffectAnimation extraEffect = AnimationEventAction.CreateExtraTargetReactionAnimation();
        AddAnimation(extraEffect);
      }
    }
  }
}
