/*
 * Contract for the hero's animated avatar. It covers idle types, damage and massive damage,
 * reactions, primary and secondary powers, armor up and down, block, win and lose, and a
 * select-screen animation. It exposes the block prefab path and a settable prefab path, and it
 * sets animator triggers by integer id.
 */
using System;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public interface HeroAvatarView : ViewObject
	{
		void SetIdle(IdleType idleType);

		void ResetIdleToRegularOrTension();

		void TakeDamage();

		void TakeMassiveDamage();

		void HeadNod();

		void Celebrate();

		void Whoa();

		void PlaySelectScreenAnimation();

		void PrimaryPowerActivate();

		void SecondaryPowerActivate();

		void ArmorUp();

		void ArmorDown();

		void HandleBlock();

		void HandleLose();

		void HandleWin();

		string GetBlockPrefabPath();

		string PrefabPath { get; set; }

		void SetAnimationTrigger(int animTriggerId);

		/// <summary>
		/// Pairs with UnRegisterForAnimationExitAction, which takes the same id and handler type.
		/// The handler receives StateMachineBehaviourListener.AnimatorEventArgs.
		/// </summary>
		void RegisterForAnimationExitAction(int id, EventHandler<StateMachineBehaviourListener.AnimatorEventArgs> handleTimelineEnded);

		void UnRegisterForAnimationExitAction(int id, EventHandler<StateMachineBehaviourListener.AnimatorEventArgs> handleTimelineEnded);

		/// <summary>
		/// World position used for the hero's projectile.
		/// </summary>
		Vector3 GetHeroProjectilePosition();
	}
}
