/*
 * Declares only the scoring queries, with no logic, so what each value means and its scale depend
 * entirely on the implementing class; callers pass in raw game numbers and get float weights back.
 */
namespace BravoNor.Core.AI
{
	/// <summary>
	/// The values the computer player gives to the parts of a game state when it scores one.
	/// </summary>
	public interface AiGameStateScoringValues
	{
		float GetCardSunValue(int sunCount);
		float GetFighterAttackValue(int attack);
		float GetFighterHealthValue(int health);
		float GetHeroLifeValue(int lifeLeft);
		float GetOpponentCardInHandValue();
		/// <summary>
		/// Each guid gets both an additive and a multiplicative value, one pair for fighters and
		/// one for cards in hand.
		/// </summary>
		float GetFighterValueAdd(int guid);
		float GetFighterValueMult(int guid);
		float GetHandValueAdd(int guid);
		float GetHandValueMult(int guid);
		/// <summary>
		/// Each lane kind (grass, high ground, water) has its own multiplier and index penalty.
		/// </summary>
		float GetGrassLaneMultiplier();
		float GetGrassLaneIndexPenalty();
		float GetHighgroundLaneMultiplier();
		float GetHighgroundLaneIndexPenalty();
		float GetWaterLaneMultiplier();
		float GetWaterLaneIndexPenalty();
		float GetAttackBonusForTeamupPosition(int orderInLane);
		float GetHealthBonusForTeamupPosition(int orderInLane);
		float GetMulliganThresholdForKeepingHand();
		float FindMulliganValueForTag(string tag);
		bool HasMulliganValueForTag(string tag);
		int GetDummyGravestoneAttackHealthStat();
	}
}
