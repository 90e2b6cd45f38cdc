/*
 * Drives a card avatar's Animator and routes its animation events. Awake gathers sibling
 * components: the state listener, the event listeners, the grantable-ability visuals, the effect
 * and persistent visual factories, and the buff, attack and removal animation factories, so the
 * other members rely on Awake having run. Every trigger goes through SetTrigger, which also sets
 * the idle speed parameter. A numbered animation event goes to the first effect visual factory
 * with that id and to every listener. Precache starts every precacheable piece and calls back
 * once, after all of them have reported.
 */
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BravoNor.Game
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(global::AnimationRepeater))]
	[RequireComponent(typeof(Colorizer))]
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	public class CardAvatarViewComponent : View, PrecacheableResource, CardAvatarView, MecanimControlledView, ViewObject
	{
		/// <summary>
		/// The z scale that Flatten applies when the avatar turns into a lane.
		/// </summary>
		private const float ENVIRONMENT_Z_SCALE = 0.1f;
		private const string ATTACK_SPEED_MODIFIER_KEY = "AttackSpeed";

		public bool UsesBidirectionalAbility = false;
		public OneTimeEffectAnchorTypeX OneTimeEffectAnchorX;
		public OneTimeEffectAnchorTypeY OneTimeEffectAnchorY;

		/// <summary>
		/// The idle speed asked for by SetIdleSpeed; it is applied only in the idle state, and
		/// otherwise waits for the next idle trigger or the next entry into idle.
		/// </summary>
		private float DesiredIdleSpeed = 1.0f;

		/// <summary>
		/// NonSerialized keeps Unity from saving this field; CardAvatarAssetTask sets it at runtime
		/// from the path it loaded.
		/// </summary>
		[NonSerialized]
		public string PrefabPath;

		private readonly Signal<AnimationEventData> AnimationEventSignal = new Signal<AnimationEventData>();

		private readonly List<PrecacheableResource> PrecacheableResources = new List<PrecacheableResource>();

		private OneTimeEffectPositioner OneTimeEffectPositioner;

		private Animator Animator;
		private StateMachineBehaviourListener StateChangeListener;

		private List<CardAvatarAnimationEventListener> AnimationEventListeners;
		private List<GrantableAbilityVisualsComponent> GrantableAbilityVisuals;
		private List<EffectVisualFactory> EffectFactories;
		private List<PersistentVisualFactory> PersistentVisualFactories;

		private AttackAnimationFactory AttackAnimationFactory;
		private BuffAnimationFactory BuffAnimationFactory;
		private RemoveGrantAbilityAnimationFactory RemoveGrantAbilityAnimationFactory;
		private Colorizer Colorizer;
		private AnimatorSpeedController AnimatorSpeedController;

		/// <summary>
		/// The number of precache callbacks still awaited in the current Precache call.
		/// </summary>
		private int PrecacheCount;

		protected override void Awake()
		{
			base.Awake();

			Colorizer = GetComponent<Colorizer>();
			AnimatorSpeedController = this.GetComponentOrDefault<AnimatorSpeedController>();
			OneTimeEffectPositioner = new OneTimeEffectPositioner();

			SetupAnimatorEventListeners();
			SetupEffectVisualFactories();
			SetupAnimationFactories();
		}

		private void SetupAnimatorEventListeners()
		{
			Animator = GetComponent<Animator>();
			StateChangeListener = GetComponent<StateMachineBehaviourListener>();
			StateChangeListener.SetAnimator(Animator);
			// Entering idle reapplies DesiredIdleSpeed, so a speed set while outside idle still
			// takes effect.
			StateChangeListener.RegisterEnterAction(global::AnimatorStates.IdleState.Id, HandleEnterIdleState);
			AnimationEventListeners = GetComponents<CardAvatarAnimationEventListener>().ToList();
			GrantableAbilityVisuals = GetComponents<GrantableAbilityVisualsComponent>().ToList();
		}

		private void SetupEffectVisualFactories()
		{
			// This runs before the GetComponents call below, so a HealEffectVisualFactory it
			// provides is gathered with the other effect factories.
			this.GetComponentOrDefault<HealEffectVisualFactory, HealEffectVisualFactory>();

			EffectFactories = new List<EffectVisualFactory>(GetComponents<EffectVisualFactory>());
			
			// Every effect factory, plus the buff factory added later, is precacheable; the attack
			// and removal factories are not added.
			EffectFactories.ForEach(PrecacheableResources.Add);

			PersistentVisualFactories = new List<PersistentVisualFactory>(GetComponents<PersistentVisualFactory>());
		}

		private void SetupAnimationFactories()
		{
			BuffAnimationFactory = this.GetComponentOrDefault<BuffAnimationFactory, BuffComponent>();
			AttackAnimationFactory = this.GetComponentOrDefault<AttackAnimationFactory, AttackComponent>();
			RemoveGrantAbilityAnimationFactory = this.GetComponentOrDefault<RemoveGrantAbilityAnimationFactory, NullRemoveGrantAbilityAnimationFactory>();
			PrecacheableResources.Add(BuffAnimationFactory);
		}

		public void Precache(ResourceCache cache, Action onCached)
		{
			// The count is set before any piece starts, so callbacks that fire during this loop
			// still count down from the full total.
			PrecacheCount = PrecacheableResources.Count;
			PrecacheableResources.ForEach(item => item.Precache(cache, () => HandleResourceCached(onCached)));
		}

		private void HandleResourceCached(Action onAllCached)
		{
			// Example: with three resources the count goes 3, 2, 1, 0, and onAllCached runs only
			// on the third callback.
			PrecacheCount--;
			if(PrecacheCount == 0)
			{
				onAllCached();
			}
		}

		public void ResetState()
		{
			ResetAnimationEventListeners();
			ResetGrantableAbilityVisuals();
		}

		private void ResetGrantableAbilityVisuals()
        {
			foreach (GrantableAbilityVisualsComponent grantAbilityVisual in GrantableAbilityVisuals)
            {
				grantAbilityVisual.ResetState();
            }
        }

		private void ResetAnimationEventListeners()
        {
			foreach (CardAvatarAnimationEventListener listener in AnimationEventListeners)
            {
				listener.ResetState();
            }
		}

		public void HandlePlayedToBoard()
		{
			SetTrigger(global::AnimatorParameters.EnterTrigger);
		}

		public void TurnIntoLane()
		{
			Flatten();
			SetTrigger(global::AnimatorParameters.TurnIntoLaneTrigger);
		}

		/// <summary>
		/// Only z changes; x and y keep their current scale.
		/// </summary>
		private void Flatten()
		{
			Vector3 scale = gameObject.transform.localScale;
			scale.z = ENVIRONMENT_Z_SCALE;
			gameObject.transform.localScale = scale;
		}

		public void PlayIdle()
		{
			SetTrigger(global::AnimatorParameters.IdleTrigger);
		}

		public void TakeDamage()
		{
			SetTrigger(global::AnimatorParameters.DamagedTrigger);
		}

		public void Die()
		{
			SetTrigger(global::AnimatorParameters.DieTrigger);
		}

		public void Hide()
		{
			SetTrigger(global::AnimatorParameters.HiddenTrigger);
		}

		public void ShowForInspection()
		{
			SetTrigger(global::AnimatorParameters.InspectTrigger);
		}

		public void SetIdleSpeed(float speed)
		{
			DesiredIdleSpeed = speed;

			// Writing the parameter outside idle or during a transition would not last: SetTrigger
			// resets it to 1 for any non-idle trigger, and entering idle reapplies
			// DesiredIdleSpeed.
			bool shouldSetIdleSpeed = ShouldSetIdleSpeed();
			if (shouldSetIdleSpeed)
			{
				UpdateIdleSpeedAnimatorParameter(speed);
			}
		}

		private bool ShouldSetIdleSpeed()
		{
            // Both checks look only at layer 0, the base layer.
            AnimatorStateInfo currentState = Animator.GetCurrentAnimatorStateInfo(0);
			bool isInIdleState = currentState.shortNameHash == global::AnimatorStates.IdleState.Id;
			bool isInTransition = Animator.IsInTransition(0);
			return isInIdleState && !isInTransition;
		}

		public void SetAttackSpeed(float speed)
		{
			AnimatorSpeedController.SetModifier(ATTACK_SPEED_MODIFIER_KEY, speed);
		}

		private void UpdateIdleSpeedAnimatorParameter(float speed)
		{
			Animator.SetFloat(global::AnimatorParameters.IdleSpeed.Id, speed);
		}

		public void PositionAsOneTimeEffect(bool isLocalPlayerPlants)
		{
			OneTimeEffectPositioner.PositionAsOneTimeEffect(transform, isLocalPlayerPlants, OneTimeEffectAnchorX, OneTimeEffectAnchorY);
		}

		public bool IsBidirectionAbilityAnimation()
		{
			return UsesBidirectionalAbility;
		}

		public Signal<AnimationEventData> GetAnimationEventSignal()
		{
			return AnimationEventSignal;
		}

		public AttackAnimationFactory GetAttackAnimationFactory()
		{
			return AttackAnimationFactory;
		}

		public BuffAnimationFactory GetBuffAnimationFactory()
		{
			return BuffAnimationFactory;
		}

		public RemoveGrantAbilityAnimationFactory GetRemoveGrantAbilityAnimationFactory()
		{
			return RemoveGrantAbilityAnimationFactory;
		}

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public Animator GetAnimator()
        {
            return Animator;
        }

        public StateMachineBehaviourListener GetStateChangeListener()
        {
            return StateChangeListener;
        }

        #region AnimationEventData

        /// <summary>
        /// Used for events that don't need the eventId and just want the event group for something.
        /// </summary>
        public void TriggerAnimation(AnimationEventType type)
		{
			// Id 0 marks an event that has only a type, and target reactions are always applied to
			// it.
			AnimationEventData data = new AnimationEventData
            {
				EventType = type,
				EventId = 0,
				ApplyTargetReaction = true,
			};

			AnimationEventSignal.Dispatch(data);
		}

		/// <summary>
		/// Trigger related for a specific event of a specific type, e.g. the frame where a targeted attack executes.
		/// </summary>
		public void TriggerAnimationForSpecificEvent(int eventId)
        {
			// Effect Visual Factories
			NotifyRelevantEffectVisuals(eventId);

			// Everything else
			NotifyRelevantComponents(eventId);
		}

		public void HandleAbilityGranted(Engine.Components.GrantableAbilityType abilityType)
        {
			foreach (GrantableAbilityVisualsComponent grantAbilityVisual in GrantableAbilityVisuals)
            {
				grantAbilityVisual.HandleAbilityGranted(abilityType);
            }
        }

		public void HandleAbilityRemoved(Engine.Components.GrantableAbilityType abilityType)
        {
			foreach (GrantableAbilityVisualsComponent grantAbilityVisual in GrantableAbilityVisuals)
            {
				grantAbilityVisual.HandleAbilityRemoved(abilityType);
            }
        }

		private void NotifyRelevantEffectVisuals(int eventId)
		{
			foreach(EffectVisualFactory factory in EffectFactories)
			{
				if(factory.EventId == eventId)
				{
					AnimationEventData data = new AnimationEventData
					{
						EventType = factory.EventType,
						EventId = eventId,
						ApplyTargetReaction = factory.ApplyTargetReaction,
					};

					AnimationEventSignal.Dispatch(data);

					// Only the first factory with a matching id is dispatched; later factories
					// with the same id are ignored.
					return;
				}
			}
		}

		private void NotifyRelevantComponents(int eventId)
		{
			foreach (CardAvatarAnimationEventListener eventListener in AnimationEventListeners)
			{
				// Every listener gets every id and decides for itself whether to react.
				eventListener.HandleEvent(eventId);
			}
		}

		public int GetEventIdForRequiredEvent(AnimationEventType type)
		{
			foreach (EffectVisualFactory factory in EffectFactories)
			{
				if (factory.EventType == type)
				{
					return factory.EventId;
				}
			}
			// 0 is returned when no factory has the type, which is the same id TriggerAnimation
			// uses for events that have only a type.
			return 0;
		}

		public EffectVisualFactory GetEffectVisualFactory(AnimationEventType type, int eventId)
		{
			foreach (EffectVisualFactory factory in EffectFactories)
			{
				if (factory.EventType == type && factory.EventId == eventId)
				{
					return factory;
				}
			}
			return null;
		}

		public PersistentVisualFactory GetPersistentVisualFactory(AnimationEventType type, int eventId)
		{
			foreach (PersistentVisualFactory factory in PersistentVisualFactories)
			{
				if (factory.EventType == type && factory.EventId == eventId)
				{
					return factory;
				}
			}
			return null;
		}
		#endregion

		public Colorizer GetColorizer()
		{
			return Colorizer;
		}

		public string GetPrefabPath()
		{
			return PrefabPath;
		}

		public bool Overlaps(Vector2 point)
		{
			return false;
		}

		public void SetTrigger(global::AnimationParameter parameter)
		{
			// Any trigger other than idle resets the idle speed to 1, so a custom idle speed
			// applies only to idle.
			bool isIdle = parameter == global::AnimatorParameters.IdleTrigger;

			if (isIdle)
			{
				UpdateIdleSpeedAnimatorParameter(DesiredIdleSpeed);
			}
			else
			{
				UpdateIdleSpeedAnimatorParameter(1.0f);
			}
			Animator.SetTrigger(parameter.Id);

			// The MusicSynch speed modifier is set back to 1 on every trigger.
			AnimatorSpeedController.SetModifier("MusicSynch", 1.0f);
		}

		/// <summary>
		/// The signature matches the state listener's enter-action callback; sender and the
		/// arguments are unused.
		/// </summary>
		private void HandleEnterIdleState(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
		{
			UpdateIdleSpeedAnimatorParameter(DesiredIdleSpeed);
		}
	}
}
