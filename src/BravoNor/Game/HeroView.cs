/*
 * Contract for a hero on the board that is preloadable and targetable. It wraps a HeroAvatarView
 * set and read through SetAvatar and GetAvatar, and many of its animation methods share names with
 * the avatar's. It pre-instantiates a block prefab under a parent object and exposes that object
 * and its animator. It also binds the player entity, a damage signal and a target icon.
 */
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	public interface HeroView : PreloadableResource, TargetableViewObject, ViewObject
	{
		void PreInstantiateBlockPrefab(ResourceInstantiator instantiator, GameObject parentView);

		GameObject GetBlockObject();

		HeroBlockAnimator GetBlockAnimator();

		void SetIdle(IdleType idleType);

		void StopThinking();

		/// <summary>
		/// Takes both the damage amount and the remaining health.
		/// </summary>
		void TakeDamage(int damageAmount, int remainingHealth);

		void TakeMassiveDamage(int damageAmount, int remainingHealth);

		void HeadNod();

		void Celebrate();

		void Whoa();

		void PrimaryPowerActivate();

		void SecondaryPowerActivate();

		void HandleBlock();

		void HandleLose();

		void HandleWin();

		void SetData(Entity playerEntity);

		string GetBlockPrefabPath();

		HeroAvatarView GetAvatar();

		void SetAvatar(HeroAvatarView heroAvatar);

		void SetDamageEventDispatcher(HeroDamageSignal eventSignal);

		void SetTargetIcon(TargetIconView targetIcon);
	}
}
