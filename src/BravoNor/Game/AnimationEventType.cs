/*
 * Kinds of card animation event; the default value is Damage (0), not None, which is 17.
 */
namespace BravoNor.Game
{
	public enum AnimationEventType
	{
		Damage,
		Buff,
		MoveCard,
		GainSun,
		Heal,
		CreateCard,
		GrantAbility,
		RemoveAbility,
		Slow,
		ModifySunCost,
		TurnIntoGravestone,
		TransformCard,
		ShuffleGravestone,
		ChargeBlockMeter,
		Destroy,
		DrawCard,
		Bounce,
		None,
		ResetCard,
		TargetReaction
	}
}
