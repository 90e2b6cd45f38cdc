/*
 * Tells the card view found by CardId that a granted ability was removed, then signals completion.
 * Completion and yielding both follow IsStarted, so the animation counts as done as soon as it has
 * begun.
 */
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
	public class RemoveGrantableAbilityAnimation : EffectAnimation
    {
		public int CardId;
		public GrantableAbilityType AbilityType;

		public RemoveGrantableAbilityAnimation()
        {

		}

		[Inject]
		public EntityViewMapper ViewMap { private get; set; }

		public override bool IsCompleted()
		{
			return IsStarted;
		}

		public override bool CanYield()
		{
			return IsStarted;
		}

		protected override void OnStarted()
		{
			CardView cardView = ViewMap.GetViewObject<CardView>(CardId);
			cardView.HandleAbilityRemoved(AbilityType);
			
			CompleteSignal.Dispatch(this);
		}
	}
}
