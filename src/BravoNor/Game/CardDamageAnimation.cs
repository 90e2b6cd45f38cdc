/*
 * Applies damage to the card's frame and, unless SkipAvatarAnimation is set, plays the avatar's
 * damage trigger, then completes at once. A DamageAmount of zero or less touches neither and only
 * completes.
 */
namespace BravoNor.Game
{
	public class CardDamageAnimation : EffectAnimation
    {
		public CardFrameView Frame;
		public CardAvatarView Avatar;
		public int DamageAmount;
		public bool SkipAvatarAnimation;

		bool IsComplete;

		public CardDamageAnimation()
        {

        }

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
			if (DamageAmount > 0)
			{
				Frame.TakeDamage(DamageAmount);
				if (!SkipAvatarAnimation)
				{
					Avatar.TakeDamage();
				}
			}

			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
    }
}
