/*
 * Contract for the card frame that shows attack, health and sun cost and follows the card through
 * hand, facedown, reveal, board, lane, inspection and death states. Starting values go in through
 * SetInitialAttack, SetInitialHealth and SetSunCost. TakeDamage, HealDamage, the Buff methods and
 * ModifySunCost then take amounts or deltas. The frame also swaps attack and health sprites per
 * special ability and sets frame and ground sprites.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public interface CardFrameView : MecanimControlledView, ViewObject
	{
		/// <summary>
		/// Read together with HideAttack and ShowAttack to know the current attack visibility.
		/// </summary>
		bool IsAttackVisible { get; }

		void SetInitialAttack(int attack);

		void HideAttack();

		void ShowAttack();

		void SetInitialHealth(int health);

		void SetSunCost(int sunCost);

		void HandlePlayedToBoard();

		void ResetState();

		void TakeDamage(int damage);

		void BuffHealth(int healthDelta);

		void BuffAttack(int attackDelta);

		void ModifySunCost(int sunCostDelta);

		void Hide();

		void ShowInHand();

		void ShowFacedown();

		void ShowForInspection();

		void Reveal();

		void Die();

		void CardReveal();

		void TurnIntoLane();

		/// <summary>
		/// Takes a lock flag along with the visibility flag.
		/// </summary>
		void SetTextElementVisibility(bool visible, bool lockVisibility);

		void HealDamage(int healAmount);

		void SetHealth(int knownHealth);

		void SetColor(CardColor color);

		void AddAttackSprite(SpecialAbilityType attackType);

		void RemoveAttackSprite(SpecialAbilityType attackType);

		void AddHealthSprite(SpecialAbilityType healthType);

		void RemoveHealthSprite(SpecialAbilityType healthType);

		void SetTriggeredIconActive(bool active);

		void RefreshTriggeredIcon();

		void SetGroundSprite(LaneType laneType);

		void SetFrameSprites(CardFrameSpriteData data);

		/// <summary>
		/// Sets the frame from a whole EntityState instead of through the separate value setters.
		/// </summary>
		void SetDataFromState(EntityState state);
	}
}
