/*
 * Card-level target that joins the ability-grant and health targets and adds buff, move, slow and
 * gravestone animations, each built through a passed effect animation factory.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public interface CardTarget : AbilityGrantableTarget, HealthTarget, ViewObject
	{
		EffectAnimation CreateBuffAnimation(EffectAnimationFactory factory, LocalCardChecker localCardChecker, int attackDelta, int healthDelta);

		/// <summary>
		/// Takes the target and previous lane ids and the card's order in the new lane.
		/// </summary>
		EffectAnimation CreateMoveCardAnimation(EffectAnimationFactory factory, int targetLaneId, int oldLaneId, int orderInNewLane);

		EffectAnimation CreateSlowAnimation(EffectAnimationFactory factory);

		EffectAnimation CreateTurnIntoGravestoneAnimation(EffectAnimationFactory factory, EntityState cardState);
	}
}
