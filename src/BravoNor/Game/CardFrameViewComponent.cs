/*
 * Unity view for a card frame that shows attack, health and sun cost numbers and drives the
 * frame's Animator through named triggers. Each number is coloured by comparing it with its
 * starting value. Awake wires up the Animator, the state listener and two helpers:
 * CardFrameIconView for ability icons and CardFrameOnBoardSpriteView for lane base sprites, so the
 * icon and lane methods work only after Awake. SetInitialAttack, SetInitialHealth and SetSunCost
 * fix both the starting and current values, while the damage, heal, buff and modify methods change
 * current values and refresh the text.
 */
using System;
using System.Linq;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using math = System.Math;

namespace BravoNor.Game
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	public class CardFrameViewComponent : View, CardFrameView, MecanimControlledView, ViewObject
	{
		public TextMeshPro AttackUI;
		public TextMeshPro HealthUI;
		public TextMeshPro SunCostUI;
		public HealthEmitter HealthEmitter;
		public CardFrameIconSprites IconSprites;
		public GameObject AttackSprite;
		public GameObject HealthSprite;
		public GameObject TriggeredSprite;
		public CardFrameOnBoardSprites OnBoardSprites;
		public GameObject ZombieBaseFrontSprite;
		public GameObject ZombieBaseBackSprite;
		public CardFrameViewFrameSprites FrameSprites;
		public SpriteRenderer FrameFrontSprite;
		public ScriptableObjectColorScheme ColorScheme;
		public SpriteRenderer ColorizedBackground;
		Animator Animator;
		StateMachineBehaviourListener StateChangeListener;

		/// <summary>
		/// Starting values let the colour pickers tell buffed from debuffed and let ResetState
		/// restore them. MaxHealth moves with health buffs, while InitialHealth does not.
		/// </summary>
		int InitialAttack;
		int CurrentAttack;
		int InitialHealth;
		int MaxHealth;
		int CurrentHealth;
		int InitialSunCost;
		int CurrentSunCost;

		/// <summary>
		/// Set by SetTextElementVisibility and cleared by Reveal. While it is true, a rise in
		/// attack does not show the hidden attack text again.
		/// </summary>
		bool LockAttackUIVisibility;

		CardFrameIconView CardFrameIconView;
		CardFrameOnBoardSpriteView CardFrameOnBoardSpriteView;

		protected override void Awake()
		{
			base.Awake();
			Animator = GetComponent<Animator>();
			StateChangeListener = GetComponent<StateMachineBehaviourListener>();
			// The listener takes its Animator from this same object; RequireComponent ensures both
			// components are present.
			StateChangeListener.SetAnimator(Animator);
			InitializeIconView();
			InitializeOnBoardView();
		}

		void InitializeIconView()
		{
			SpriteSetter attackSpriteRenderer = SpriteSetterFactory.CreateSpriteSetter(AttackSprite);
			SpriteSetter healthSpriteRenderer = SpriteSetterFactory.CreateSpriteSetter(HealthSprite);
			// A missing IconSprites asset is replaced by one that returns null for every icon, so
			// the icon view gets null sprites rather than a null asset.
			IconSprites validIconSprites = IconSpriteGetter.GetValidIconSprites(IconSprites);
			CardFrameIconView = new CardFrameIconView(
				attackSpriteRenderer,
				healthSpriteRenderer,
				TriggeredSprite,
				validIconSprites);
		}

		void InitializeOnBoardView()
		{
			// A missing base object leaves its renderer null, and CardFrameOnBoardSpriteView then
			// skips lane sprites entirely.
			SpriteRenderer frontSpriteRenderer = ZombieBaseFrontSprite == null ? null : ZombieBaseFrontSprite.GetComponent<SpriteRenderer>();
			SpriteRenderer backSpriteRenderer = ZombieBaseBackSprite == null ? null : ZombieBaseBackSprite.GetComponent<SpriteRenderer>();
			CardFrameOnBoardSpriteView = new CardFrameOnBoardSpriteView(OnBoardSprites, frontSpriteRenderer, backSpriteRenderer);
		}

		public Animator GetAnimator()
		{
			return Animator;
		}

		public void SetTrigger(AnimationParameter trigger)
		{
			Animator.SetTrigger(trigger.Id);
		}

		public StateMachineBehaviourListener GetStateChangeListener()
		{
			return StateChangeListener;
		}

		public void SetInitialAttack(int attack)
		{
			InitialAttack = attack;
			CurrentAttack = attack;

			UpdateAttackUI(InitialAttack, CurrentAttack);
		}

		public void SetInitialHealth(int health)
		{
			InitialHealth = health;
			MaxHealth = health;
			CurrentHealth = health;

			UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
		}

		void UpdateAttackUI(int initialAttack, int currentAttack)
		{
			if (AttackUI)
			{
				// on attack change in hand, if attack is zero, current attack text will be hidden
				// this check makes sure that attack UI appears if attack was zero but is now raised
				if (!IsAttackVisible && currentAttack != 0 && !LockAttackUIVisibility)
				{
					ShowAttack();
				}

				AttackUI.text = CurrentAttack.ToString();
				AttackUI.color = PickAttackColor(initialAttack, currentAttack);
			}
		}

		public void HideAttack()
		{
			if (AttackUI)
			{
				// Toggling the parent hides or shows the attack text together with everything else
				// under that parent.
				var attackIconParent = AttackUI.gameObject.transform.parent;
				if (attackIconParent)
				{
					attackIconParent.gameObject.SetActive(false);
				}
			}
		}

		public void ShowAttack()
		{
			if (AttackUI)
			{
				var attackIconParent = AttackUI.gameObject.transform.parent;
				if (attackIconParent)
				{
					attackIconParent.gameObject.SetActive(true);
				}
			}
		}

		public bool IsAttackVisible
		{
			// Reads the parent's own active flag, the same flag that HideAttack and ShowAttack
			// toggle.
			get { return AttackUI.transform.parent.gameObject.activeSelf; }
		}

		Color PickAttackColor(int initialAttack, int currentAttack)
		{
			// A value equal to the start uses the plain colour. With a start of 3, a current 5 is
			// buffed and a current 1 is debuffed.
			if (currentAttack == initialAttack)
			{
				return ColorScheme.AttackColor;
			}
			return currentAttack > initialAttack ? ColorScheme.AttackColorBuffed : ColorScheme.AttackColorDebuffed;
		}

		void UpdateHealthUI(int initialHealth, int maxHealth, int currentHealth)
		{
			if (HealthUI)
			{
				HealthUI.text = currentHealth.ToString();
				HealthUI.color = PickHealthColor(initialHealth, maxHealth, currentHealth);
			}
		}

		Color PickHealthColor(int initialHealth, int maxHealth, int currentHealth)
		{
			// Health below max, as after damage, wins over buff state. At max, health compares
			// with the start: start 4 buffed to 6 is buffed, and start 4 cut to 2 by a negative
			// buff is debuffed.
			if (currentHealth == maxHealth)
			{
				if (currentHealth == initialHealth)
				{
					return ColorScheme.HealthColor;
				}
				return currentHealth < initialHealth ? ColorScheme.HealthColorDebuffed : ColorScheme.HealthColorBuffed;
			}
			return ColorScheme.HealthColorLessThanMax;
		}

		public void SetSunCost(int sunCost)
		{
			InitialSunCost = sunCost;
			CurrentSunCost = sunCost;

			UpdateSunCostUI(InitialSunCost, CurrentSunCost);
		}

		void UpdateSunCostUI(int initialSunCost, int currentSunCost)
		{
			if (SunCostUI)
			{
				SunCostUI.text = currentSunCost.ToString();
				SunCostUI.color = PickSunCostColor(initialSunCost, currentSunCost);
			}
		}

		Color PickSunCostColor(int initialSunCost, int currentSunCost)
		{
			// Cost reads inversely: below the start, for example 3 after a start of 4, counts as
			// buffed, and above it counts as debuffed.
			return currentSunCost == initialSunCost ? ColorScheme.SunCostColor : currentSunCost < initialSunCost ? ColorScheme.SunCostColorBuffed : ColorScheme.SunCostColorDebuffed;
		}

		public void Die()
		{
			SetTrigger(AnimatorParameters.DieTrigger);
		}

		public void TurnIntoLane()
		{
			SetTrigger(AnimatorParameters.TurnIntoLaneTrigger);
		}

		/// <summary>
		/// Shows or hides sun cost, health and attack together. The lock stays in force until the
		/// next call or Reveal and stops UpdateAttackUI from showing attack again.
		/// </summary>
		public void SetTextElementVisibility(bool visible, bool lockVisibility = false)
		{
			LockAttackUIVisibility = lockVisibility;
			if (SunCostUI)
			{
				SunCostUI.transform.parent.gameObject.SetActive(visible);
			}
			if (HealthUI)
			{
				HealthUI.transform.parent.gameObject.SetActive(visible);
			}
			if (AttackUI)
			{
				AttackUI.transform.parent.gameObject.SetActive(visible);
			}
		}

		public void HealDamage(int healAmount)
		{
			// Healing is capped at MaxHealth: current 2, max 5 and a heal of 4 give 5. The healed
			// trigger fires even when health is already full.
			CurrentHealth = UnityEngine.Mathf.Min(CurrentHealth + healAmount, MaxHealth);
			Animator.SetTrigger(AnimatorParameters.HealedTrigger.Id);
			UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
		}

		public void SetHealth(int knownHealth)
		{
			// Only a changed value updates the text. A negative value shows as 0, and no animation
			// trigger fires, unlike TakeDamage and HealDamage.
			if (CurrentHealth != knownHealth)
			{
				CurrentHealth = UnityEngine.Mathf.Max(knownHealth, 0);
				UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
			}
		}

		public void SetColor(CardColor cardColor)
		{
			Color color = ColorScheme.GetVisualColorForCardColor(cardColor);
			ColorizedBackground.color = color;
		}

		public void ResetState()
		{
			// Re-running the setters returns current values to the stored starting ones, dropping
			// buffs and damage and resetting MaxHealth to InitialHealth. Ability icons are left
			// unchanged.
			SetInitialAttack(InitialAttack);
			SetInitialHealth(InitialHealth);
			SetSunCost(InitialSunCost);
		}

		public void TakeDamage(int damage)
		{
			// Health stops at 0: with 3 health, taking 5 shows 0, while the emitter still receives
			// the full 5.
			CurrentHealth = math.Max(CurrentHealth - damage, 0);
			Animator.SetTrigger(AnimatorParameters.DamagedTrigger.Id);
			UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
			HealthEmitter.Emit(damage);
		}

		public void BuffHealth(int healthDelta)
		{
			// A negative buff lowers both current and max health but stops each at 0. For example,
			// 2 of 4 with a buff of -3 becomes 0 of 1.
			CurrentHealth = math.Max(CurrentHealth + healthDelta, 0);
			MaxHealth = math.Max(MaxHealth + healthDelta, 0);
			UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
		}

		public void BuffAttack(int attackDelta)
		{
			// Raising attack from 0 shows the hidden attack text again through UpdateAttackUI,
			// unless it is locked.
			CurrentAttack = CurrentAttack + attackDelta;
			UpdateAttackUI(InitialAttack, CurrentAttack);
		}

		public void ModifySunCost(int sunCostDelta)
		{
			// The colour compares this value against the cost last set by SetSunCost.
			CurrentSunCost = CurrentSunCost + sunCostDelta;
			UpdateSunCostUI(InitialSunCost, CurrentSunCost);
		}

		public void HandlePlayedToBoard()
		{
			Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
		}

		public void Hide()
		{
			Animator.SetTrigger(AnimatorParameters.HiddenTrigger.Id);
		}

		public void ShowInHand()
		{
			Animator.SetTrigger(AnimatorParameters.InHandTrigger.Id);
		}

		public void ShowFacedown()
		{
			Animator.SetTrigger(AnimatorParameters.FacedownTrigger.Id);
			// Hides the triggered marker without clearing its wanted state, so Reveal can restore
			// it through RefreshTriggeredIcon.
			CardFrameIconView.SetTriggeredIconVisible(false);
		}

		public void ShowForInspection()
		{
			Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
			// Hides all number texts without locking attack visibility.
			SetTextElementVisibility(false);
		}

		public void Reveal()
		{
			Animator.SetTrigger(AnimatorParameters.RevealTrigger.Id);
			if (HealthUI)
			{
				HealthUI.transform.parent.gameObject.SetActive(true);
			}
			if (AttackUI)
			{
				// Reveal lifts the lock and shows attack only when it is non-zero, so a card with
				// zero attack keeps no attack number. Sun cost is not shown again here.
				LockAttackUIVisibility = false;
				if(CurrentAttack != 0)
				{
					AttackUI.transform.parent.gameObject.SetActive(true);
				}
			}
			RefreshTriggeredIcon();
		}

		public void CardReveal()
		{
			Animator.SetTrigger(AnimatorParameters.CardRevealTrigger.Id);
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			return false;
		}

		public void SetTriggeredIconActive(bool isActive)
		{
			CardFrameIconView.SetTriggeredIconActive(isActive);
		}

		public void RefreshTriggeredIcon()
		{
			CardFrameIconView.RefreshTriggeredIcon();
		}

		public void AddAttackSprite(SpecialAbilityType attackType)
		{
			CardFrameIconView.AddAttackSprite(attackType);
		}

		public void RemoveAttackSprite(SpecialAbilityType attackType)
		{
			CardFrameIconView.RemoveAttackSprite(attackType);
		}

		public void AddHealthSprite(SpecialAbilityType healthType)
		{
			CardFrameIconView.AddHealthSprite(healthType);
		}

		public void RemoveHealthSprite(SpecialAbilityType healthType)
		{
			CardFrameIconView.RemoveHealthSprite(healthType);
		}

		public void SetGroundSprite(LaneType laneType)
		{
			CardFrameOnBoardSpriteView.SetGroundSprite(laneType);
		}

		public void SetFrameSprites(CardFrameSpriteData data)
		{
			if (FrameFrontSprite != null)
			{
				// Each sprite is set only if its renderer exists. The background depends only on
				// whether the card is a fighter.
				FrameFrontSprite.sprite = FrameSprites.GetFrameFrontSprite(data);
			}

			if (ColorizedBackground != null)
			{
				ColorizedBackground.sprite = FrameSprites.GetFrameBackgroundSprite(data.IsFighter);
			}
		}

		public void SetDataFromState(EntityState state)
		{
			// Values from the state become new starting values, so later colours compare against
			// them.
			SetInitialAttack(state.Attack);
			SetInitialHealth(state.Health);
			SetSpecialAbilitySprites(state);
		}

		void SetSpecialAbilitySprites(EntityState state)
		{
			// Clearing first drops icons for abilities no longer in the state. The icon sprite is
			// recomputed once for each clear and once for each added ability.
			CardFrameIconView.ClearAllEnabledAttackSprites();
			CardFrameIconView.ClearAllEnabledHealthSprites();

			for(var i = 0; i < state.Abilities.Count; i++)
			{
				CardFrameIconView.AddSpecialAbilitySprite(state.Abilities[i]);
			}
		}
	}
}
