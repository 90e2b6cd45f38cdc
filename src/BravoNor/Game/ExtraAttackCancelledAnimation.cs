/*
 * Shows an extra-attack-cancelled tag on the target, then plays the source card's ability-one
 * animation. It completes when that timeline finishes, or at once if the source has no CardView.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ExtraAttackCancelledAnimation : EffectAnimation
    {
        [Inject] public EntityViewMapper ViewMapper { private get; set; }
        [Inject] public ShowEffectTagSignal ShowEffectTagSignal { private get; set; }

        public int SourceId;
        public int TargetId;

        private bool IsComplete = false;
        /// <summary>
        /// Owned by this animation. It is only configured and started when the source view is a
        /// CardView.
        /// </summary>
        private readonly CardTimelinePlayer TimelinePlayer = new CardTimelinePlayer();

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
          // The tag is dispatched before the card check, so it appears even when no ability
          // animation can play.
          ShowEffectTag();
          PlaySpecialAbilityAnimation();
        }

        private void PlaySpecialAbilityAnimation()
        {
          // Uses the untyped lookup, so an unmapped source gives null here instead of a
          // ViewMapException.
          var card = ViewMapper.GetViewObject(SourceId) as CardView;
          if (card != null)
          {
            TimelinePlayer.Card = card;
            TimelinePlayer.AnimParam = AnimatorParameters.AbilityOneTrigger;
            TimelinePlayer.State = AnimatorStates.AbilityOneState;
            // The listener is attached before Start, so a timeline that finishes inside Start
            // still completes this animation.
            TimelinePlayer.CompleteSignal.AddListener(HandleTimelineComplete);
            TimelinePlayer.Start();
          }
          else
          {
            Complete();
          }
        }

        private void ShowEffectTag()
        {
            EffectTagData data = new EffectTagData() { EntityId = TargetId, TagType = EffectTagType.ExtraAttackCancelled };
            ShowEffectTagSignal.Dispatch(data);
        }
        
        private void HandleTimelineComplete()
        {
            Complete();
        }

        /// <summary>
        /// Single completion point for both paths. It sets the flag read by IsCompleted and
        /// CanYield, then notifies the queue.
        /// </summary>
        private void Complete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
