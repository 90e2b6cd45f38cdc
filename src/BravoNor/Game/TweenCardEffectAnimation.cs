using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// Moves and scales one card to its target over the tween time. With AlwaysYield the queue
	/// goes on at once while the card is still moving.
	/// </summary>
	public class TweenCardEffectAnimation : EffectAnimation
	{
		[Inject]
		public TweenFactory TweenFactory { private get; set; }

		public CardView MoveCardView;
		public Vector3 TargetPosition;
		public Vector3 TargetScale = Vector3.one;
		public float TweenAnimationTime;
		public bool AlwaysYield;
		public LeanTweenType Easing = LeanTweenType.easeOutCubic;

		private bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete || IsCancelled;
		}

		public override bool CanYield()
		{
			return AlwaysYield || IsCompleted();
		}

		protected override void OnStarted()
		{
			GameObject card = MoveCardView == null ? null : MoveCardView.GetGameObject();
			if (card == null)
			{
				Complete();
				return;
			}

			LTDescr move = TweenFactory.Move(card, TargetPosition, TweenAnimationTime);
			move.tweenType = Easing;
			move.onComplete += Complete;
			RunningTweens.Add(move);

			LTDescr scale = TweenFactory.Scale(card, TargetScale, TweenAnimationTime);
			scale.tweenType = Easing;
			RunningTweens.Add(scale);
		}

		private void Complete()
		{
			if (IsComplete)
			{
				return;
			}
			IsComplete = true;
			FinishAnimation();
		}
	}
}
