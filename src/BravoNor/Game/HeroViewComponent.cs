/*
 * Unity view for one player's hero. It parents an avatar and a target icon under itself, forwards
 * animation requests to the avatar, reports damage through a signal, and answers hit tests for
 * card hovering. Setup order matters: SetAvatar must come before Preload, because the block prefab
 * path is read from the avatar. Preload must come before PreInstantiateBlockPrefab.
 * SetDamageEventDispatcher must come before any damage call, and SetTargetIcon before hover or
 * target-state calls.
 */
using UnityEngine;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class HeroViewComponent : View, PreloadableResource, Game.HeroView
	{
		/// <summary>
		/// Hit area tested by Overlaps and HandleCardHover.
		/// </summary>
		public BoxCollider2D Collider;
		/// <summary>
		/// Parent object the target icon is snapped onto.
		/// </summary>
		public GameObject TargetIconAttachment;
		private HeroAvatarView Avatar;
		private TargetIconView TargetIcon;
		/// <summary>
		/// Stays 0 until SetData runs. It is stamped into damage data and gesture data, and
		/// mediators compare it with event ids.
		/// </summary>
		private int PlayerId;
		private HeroDamageSignal DamageSignal;
		private readonly HeroDamageDatabagFactory HeroDamageFactory = new HeroDamageDatabagFactory();
		private GameObject BlockPrefabResource;
		private GameObject BlockObject;

		/// <summary>
		/// Only the reference to the loaded prefab is dropped; the instantiated BlockObject is not
		/// destroyed here.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			
			BlockPrefabResource = null;
		}

		public void Preload(ResourceInstantiator instantiator)
		{
			BlockPrefabResource = instantiator.LoadResource<GameObject>(GetBlockPrefabPath());
		}

		public void PreInstantiateBlockPrefab(ResourceInstantiator instantiator, GameObject parentView)
		{
			// The block instance goes under the given parent, not under this hero.
			BlockObject = instantiator.InstantiatePrefabWithoutContextAdd(BlockPrefabResource, parentView);
		}

		public GameObject GetBlockObject()
		{
			return BlockObject;
		}

		public HeroBlockAnimator GetBlockAnimator()
		{
			// Null until PreInstantiateBlockPrefab has run.
			if (BlockObject == null)
				return null;
			return BlockObject.GetComponent<HeroBlockAnimator>();
		}

		public string GetBlockPrefabPath()
		{
			return Avatar.GetBlockPrefabPath();
		}

		public HeroAvatarView GetAvatar()
		{
			return Avatar;
		}

		public void SetAvatar(HeroAvatarView heroAvatar)
		{
			Avatar = heroAvatar;
			ReparentGameObject(Avatar.GetGameObject(), gameObject);
		}

		public void SetDamageEventDispatcher(HeroDamageSignal eventSignal)
		{
			DamageSignal = eventSignal;
		}

		public void SetTargetIcon(TargetIconView targetIcon)
		{
			TargetIcon = targetIcon;
			ReparentGameObject(targetIcon.GetGameObject(), TargetIconAttachment);
		}

		/// <summary>
		/// Assigning transform.parent keeps the world pose, so local position and rotation are
		/// reset to snap the child onto the parent's origin; scale is left unchanged.
		/// </summary>
		private void ReparentGameObject(GameObject child, GameObject parent)
		{
			child.transform.parent = parent.transform;
			child.transform.localPosition = Vector3.zero;
			child.transform.localRotation = Quaternion.identity;
		}

		private void DispatchDamageEvent(int damageAmount, int remainingHealth)
		{
			// Uses the dispatcher given to SetDamageEventDispatcher and the id from SetData.
			DamageSignal.Dispatch(HeroDamageFactory.Create(PlayerId, damageAmount, remainingHealth));
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			return Collider.OverlapPoint(point);
		}

		public void SetIdle(IdleType idleType)
		{
			Avatar.SetIdle(idleType);
		}

		public void StopThinking()
		{
			Avatar.ResetIdleToRegularOrTension();
		}

		public void TakeDamage(int damageAmount, int remainingHealth)
		{
			// The avatar animation starts before the damage event is sent.
			Avatar.TakeDamage();
			DispatchDamageEvent(damageAmount, remainingHealth);
		}
		
		public void TakeMassiveDamage(int damageAmount, int remainingHealth)
		{
			Avatar.TakeMassiveDamage();
			DispatchDamageEvent(damageAmount, remainingHealth);
		}
		
		public void HeadNod()
		{
			Avatar.HeadNod();
		}
		
		public void Celebrate()
		{
			Avatar.Celebrate();
		}

		public void Whoa()
		{
			Avatar.Whoa();
		}

		public void PrimaryPowerActivate()
		{
			Avatar.PrimaryPowerActivate();
		}
		
		public void SecondaryPowerActivate()
		{
			Avatar.SecondaryPowerActivate();
		}

		public void HandleBlock()
		{
			Avatar.HandleBlock();
		}

		public void HandleLose()
		{
			Avatar.HandleLose();
		}

		public void HandleWin()
		{
			Avatar.HandleWin();
		}

		public void SetData(Entity playerEntity)
		{
			PlayerId = playerEntity.Id;
		}

		public int GetPlayerId()
		{
			return PlayerId;
		}

		public bool HandleCardHover(Vector2 cardPosition)
		{
			var isPointWithin = Overlaps(cardPosition);
			// The flag is written on every call, so moving off the hero clears a hover set
			// earlier.
			if (isPointWithin)
			{
				TargetIcon.IsHoveredOver = true;
			}
			else
			{
				TargetIcon.IsHoveredOver = false;
			}

			return isPointWithin;
		}

		public void SetTargetState(TargetState state)
		{
			TargetIcon.SetState(state);
		}

		public EntityGestureData CreateGestureData(Vector2 position)
		{
			// Position is ignored; the gesture always targets this hero's player.
			return new EntityGestureData {TargetEntity = PlayerId};
		}
	}
}
