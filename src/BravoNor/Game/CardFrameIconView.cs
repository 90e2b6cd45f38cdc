/*
 * Tracks which special abilities feed a card's attack icon and health icon, and whether a separate
 * triggered marker shows. Each add, remove or clear edits the matching ability list and at once
 * recomputes that icon through the attack or health decider, then looks up its sprite. The
 * triggered marker keeps a wanted state apart from its visibility, so it can be hidden for a while
 * and restored later by RefreshTriggeredIcon.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
	public class CardFrameIconView
	{
		readonly SpriteSetter AttackSpriteRenderer;
		readonly SpriteSetter HealthSpriteRenderer;
		readonly IconSprites IconSprites;
		readonly GameObject TriggeredSprite;
		/// <summary>
		/// Wanted state of the triggered marker. SetTriggeredIconVisible can hide the marker
		/// without changing this value, and RefreshTriggeredIcon applies it again.
		/// </summary>
		bool IsTriggeredIconEnabled;

		/// <summary>
		/// Enabled abilities for each icon. The Add methods skip duplicates, so a single Remove
		/// call drops an ability.
		/// </summary>
		readonly List<SpecialAbilityType> AttackSpritesEnabled = new List<SpecialAbilityType>();
		readonly List<SpecialAbilityType> HealthSpritesEnabled = new List<SpecialAbilityType>();

		public CardFrameIconView(
			SpriteSetter attackSprite,
			SpriteSetter healthSprite,
			GameObject triggeredSprite,
			IconSprites iconSprites)
		{
			AttackSpriteRenderer = attackSprite;
			HealthSpriteRenderer = healthSprite;
			TriggeredSprite = triggeredSprite;
			IconSprites = iconSprites;
		}

		public void SetTriggeredIconActive(bool isActive)
		{
			IsTriggeredIconEnabled = isActive;
		}

		public void RefreshTriggeredIcon()
		{
			SetTriggeredIconVisible(IsTriggeredIconEnabled);
		}

		public void SetTriggeredIconVisible(bool isActive)
		{
			if (TriggeredSprite != null)
			{
				TriggeredSprite.SetActive(isActive);
			}
		}

		public void AddSpecialAbilitySprite(SpecialAbilityType abilityType)
		{
			bool isAttackType = CardViewIconUtils.IsAttackTypeSprite(abilityType);
			if (isAttackType)
			{
				AddAttackSprite(abilityType);
			}

			// An ability can count for both icons, in which case it is added to both lists.
			bool isHealthType = CardViewIconUtils.IsHealthTypeSprite(abilityType);
			if (isHealthType)
			{
				AddHealthSprite(abilityType);
			}
		}

		public void AddAttackSprite(SpecialAbilityType attackType)
		{
			if (!AttackSpritesEnabled.Contains(attackType))
			{
				AttackSpritesEnabled.Add(attackType);
			}
			RefreshAttackSprite();
		}

		public void RemoveAttackSprite(SpecialAbilityType attackType)
		{
			AttackSpritesEnabled.Remove(attackType);
			RefreshAttackSprite();
		}

		void RefreshAttackSprite()
		{
			CardFrameIconType icon = AttackIconDecider.GetAttackSpriteType(AttackSpritesEnabled);
			AttackSpriteRenderer.sprite = IconSprites.GetSpriteByType(icon);
		}

		public void AddHealthSprite(SpecialAbilityType healthType)
		{
			if (!HealthSpritesEnabled.Contains(healthType))
			{
				HealthSpritesEnabled.Add(healthType);
			}
			RefreshHealthSprite();
		}

		public void RemoveHealthSprite(SpecialAbilityType healthType)
		{
			HealthSpritesEnabled.Remove(healthType);
			RefreshHealthSprite();
		}

		void RefreshHealthSprite()
		{
			CardFrameIconType icon = HealthIconDecider.GetHealthSpriteType(HealthSpritesEnabled);
			HealthSpriteRenderer.sprite = IconSprites.GetSpriteByType(icon);
		}

		public void ClearAllEnabledHealthSprites()
		{
			HealthSpritesEnabled.Clear();
			RefreshHealthSprite();
		}

		public void ClearAllEnabledAttackSprites()
		{
			AttackSpritesEnabled.Clear();
			RefreshAttackSprite();
		}
	}
}
