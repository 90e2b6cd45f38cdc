/*
 * Contract for a card's animated avatar, which is also precacheable, driven by Mecanim and a view
 * object. It plays states for entering the board, turning into a lane, idling, taking damage,
 * dying, hiding and inspection, and it takes separate idle and attack speeds. It exposes a Signal
 * carrying animation event data and maps a required event type to an integer event id. It also
 * hands out the attack, buff, ability and visual factories used to build its effect animations,
 * its colorizer and its prefab path.
 */
using BravoNor.Common;
using BravoNor.Engine.Components;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public interface CardAvatarView : PrecacheableResource, MecanimControlledView, ViewObject
	{
		void ResetState();

		void HandlePlayedToBoard();

		void TurnIntoLane();

		void PlayIdle();

		void TakeDamage();

		void Die();

		void Hide();

		void ShowForInspection();

		void SetIdleSpeed(float speed);

		void SetAttackSpeed(float speed);

		void PositionAsOneTimeEffect(bool isLocalPlayerPlants);

		bool IsBidirectionAbilityAnimation();

		Signal<AnimationEventData> GetAnimationEventSignal();

		int GetEventIdForRequiredEvent(AnimationEventType type);

		void HandleAbilityGranted(GrantableAbilityType abilityType);

		void HandleAbilityRemoved(GrantableAbilityType abilityType);

		AttackAnimationFactory GetAttackAnimationFactory();

		BuffAnimationFactory GetBuffAnimationFactory();

		RemoveGrantAbilityAnimationFactory GetRemoveGrantAbilityAnimationFactory();

		EffectVisualFactory GetEffectVisualFactory(AnimationEventType type, int eventId);

		PersistentVisualFactory GetPersistentVisualFactory(AnimationEventType type, int eventId);

		Colorizer GetColorizer();

		string GetPrefabPath();
	}
}
