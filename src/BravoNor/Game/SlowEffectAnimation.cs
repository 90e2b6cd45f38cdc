using BravoNor.Utilities;

namespace BravoNor.Game
{
	/// <summary>
	/// Freezes a slowed card: adds the slow visual effect to the card's effects and shows it, unless
	/// the card already shows one.
	/// </summary>
	public class SlowEffectAnimation : EffectAnimation
	{
		public int CardId;

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public ObjectLifecycleManager Destroyer { private get; set; }

		[Inject]
		public TweenFactory TweenFactory { private get; set; }

		private bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return true;
		}

		protected override void OnStarted()
		{
			var card = EntityViewMapper.GetViewObject<CardView>(CardId);
			if (card != null && card.GetVisualEffectManager().GetEffectOfType(CardVisualEffectType.Slow) == null)
			{
				var slow = new SlowVisualEffect(card, ResourceInstantiator, Destroyer, TweenFactory);
				card.GetVisualEffectManager().AddVisualEffect(slow);
				slow.Show();
			}
			IsComplete = true;
			FinishAnimation();
		}
	}
}
