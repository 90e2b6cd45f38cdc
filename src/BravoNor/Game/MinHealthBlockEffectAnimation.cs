/*
 * Fires the card avatar's first ability trigger and dispatches completion at once; IsCompleted and
 * CanYield both return true.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class MinHealthBlockEffectAnimation : EffectAnimation
	{
		public int CardId;

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }
		
		public override bool IsCompleted()
		{
			return true;
		}
		
		public override bool CanYield()
		{
			return true;
		}
		
		protected override void OnStarted()
		{
			CardView card = EntityViewMapper.GetViewObject<CardView>(CardId);
			CardAvatarView avatar = card.GetAvatar();
			avatar.SetTrigger(AnimatorParameters.AbilityOneTrigger);
			CompleteSignal.Dispatch(this);
		}
	}
}
