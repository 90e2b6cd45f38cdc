/*
 * Drives a hero avatar's Animator and routes every parameter write through a small state machine,
 * so a write is applied only in states that allow it. Public actions such as TakeDamage or
 * HandleWin set a trigger through SetAnimationTrigger. That method either raises the state machine
 * event directly or hands it to MusicSynchComponent to run through a callback. From Hidden only
 * the reveal transition has a handler. Visible accepts further writes, and ArmorUp moves to
 * ArmoredImmobile, where no handler applies writes until ArmorDown. Update rolls random idle
 * variations once per second while the regular idle is playing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using BravoNor.Utilities;
using BravoNor.Common;
using System;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(StateMachineBehaviourListener))]
    public class HeroAvatarViewComponent : View , HeroAvatarView, ViewObject
    {
        public string BlockPrefabPath = string.Empty;
        public Transform MuzzleOrigin;
        /// <summary>
        /// Expected Idle2 triggers per minute of regular idle. Update rolls once per second out of
        /// 60, so 5 gives a 5-in-60 chance each second.
        /// </summary>
        public int Idle2TimesPerMinute = 5;
        /// <summary>
        /// Expected quirky idle triggers per minute, taken from the part of the same roll just
        /// above Idle2's share.
        /// </summary>
        public int IdleQuirkyTimesPerMinute = 2;

        public string PrefabPath { get; set; }

        private Animator Animator;
        private StateMachineBehaviourListener StateChangeListener;
        private MusicSynchComponent MusicSynchComponent;
        private AnimatorSpeedController AnimatorSpeedController;
        /// <summary>
        /// Seconds spent in regular idle since the last random roll; it is reset to zero after each
        /// roll.
        /// </summary>
        private float TimeSinceIdleAnimationChange;
        /// <summary>
        /// Last idle set through SetIdle that was not IdleThinking; ResetIdleToRegularOrTension
        /// restores it.
        /// </summary>
        private IdleType DefaultIdleType;

        public enum States
        {
            Hidden,
            Visible,
            ArmoredImmobile,
        }

        public enum Transitions
        {
            TheBigReveal,
            StayRevealed,
            ArmorUp,
            ArmorDown,
        }

        /// <summary>
        /// Gates every Animator write. The handlers registered in Awake decide which transitions
        /// apply the parameter (InterpretArgsMeta) and which only change state (DoNothing).
        /// </summary>
        private readonly AvatarStateMachine<States, Transitions> SafetyMachine = new AvatarStateMachine<States, Transitions>();

        protected override void Awake()
        {
            base.Awake();
            Animator = GetComponent<Animator>();
            StateChangeListener = GetComponent<StateMachineBehaviourListener>();
            // Gives the listener the Animator it reports on before any exit action can be
            // registered through this view.
            StateChangeListener.SetAnimator(Animator);

            // MusicSynchComponent is optional here, since it is not a required component;
            // SetAnimationTrigger checks it for null.
            MusicSynchComponent = GetComponent<MusicSynchComponent>();
            AnimatorSpeedController = this.GetComponentOrDefault<AnimatorSpeedController>();

            // Enter and Idle triggers move Hidden to Visible and apply their parameter. Once the
            // avatar is Visible, ordinary writes keep it Visible and are applied too.
            SafetyMachine.AddEventHandler(States.Hidden,  Transitions.TheBigReveal, States.Visible, InterpretArgsMeta);
            SafetyMachine.AddEventHandler(States.Visible, Transitions.StayRevealed, States.Visible, InterpretArgsMeta);
            // Armor transitions only change state. While ArmoredImmobile, StayRevealed writes find
            // no registered handler.
            SafetyMachine.AddEventHandler(States.Visible, Transitions.ArmorUp, States.ArmoredImmobile, DoNothing);
            SafetyMachine.AddEventHandler(States.ArmoredImmobile, Transitions.ArmorDown, States.Visible, DoNothing);
        }

        public void Update()
        {
            // Random variations are rolled only while the Animator's IdleType parameter is
            // IdleRegular, so tension and thinking idles get none.
            if(Animator.GetInteger(AnimatorParameters.IdleType.Id) == (int)IdleType.IdleRegular)
            {
                TimeSinceIdleAnimationChange += Time.deltaTime;

                if(TimeSinceIdleAnimationChange > 1.0f)
                {
                    TimeSinceIdleAnimationChange = 0.0f;

                    // The int overload excludes 60, giving 0 to 59. With the defaults 5 and 2,
                    // rolls 0 to 4 fire Idle2, rolls 5 and 6 fire the quirky idle, and rolls 7 to
                    // 59 do nothing.
                    int randomAnimationPicker = UnityEngine.Random.Range(0, 60);

                    if(randomAnimationPicker < Idle2TimesPerMinute)
                    {
                        SetAnimationTrigger(AnimatorParameters.Idle2Trigger.Id);
                    }
                    else if(randomAnimationPicker < Idle2TimesPerMinute + IdleQuirkyTimesPerMinute)
                    {
                        SetAnimationTrigger(AnimatorParameters.IdleQuirkyTrigger.Id);
                    }
                }
            }
        }

        public void SetIdle(IdleType idleType)
        {
            // Thinking is applied but not remembered, so a later reset returns to the previous
            // regular or tension idle.
            if(idleType != IdleType.IdleThinking)
            {
                DefaultIdleType = idleType;
            }
            SetAnimationInteger(AnimatorParameters.IdleType.Id, (int)idleType);
        }

        public void ResetIdleToRegularOrTension()
        {
            SetAnimationInteger(AnimatorParameters.IdleType.Id, (int)DefaultIdleType);
        }

        public void TakeDamage()
        {
            SetAnimationTrigger(AnimatorParameters.DamagedTrigger.Id);
        }

        public void TakeMassiveDamage()
        {
            SetAnimationTrigger(AnimatorParameters.DamagedMassiveTrigger.Id);
        }

        public void HeadNod()
        {
            SetAnimationTrigger(AnimatorParameters.HeadNodTrigger.Id);
        }

        public void Celebrate()
        {
            SetAnimationTrigger(AnimatorParameters.CelebrateTrigger.Id);
        }

        public void Whoa()
        {
            SetAnimationTrigger(AnimatorParameters.WhoaTrigger.Id);
        }

        public void PlaySelectScreenAnimation()
        {
            // Play the idle animation to exit the default or enter animation
            SetAnimationTrigger(AnimatorParameters.IdleTrigger.Id);
        }

        public void PrimaryPowerActivate()
        {
            SetAnimationTrigger(AnimatorParameters.PrimaryPowerTrigger.Id);
        }

        public void SecondaryPowerActivate()
        {
            SetAnimationTrigger(AnimatorParameters.SecondaryPowerTrigger.Id);
        }

        public void HandleBlock()
        {
            SetAnimationTrigger(AnimatorParameters.BlockTrigger.Id);
        }

        public void HandleLose()
        {
            SetAnimationTrigger(AnimatorParameters.LoseTrigger.Id);
        }

        public void HandleWin()
        {
            SetAnimationTrigger(AnimatorParameters.WinTrigger.Id);
        }

        public string GetBlockPrefabPath()
        {
            return BlockPrefabPath;
        }

        public void ArmorUp()
        {
            SafetyMachine.Event(Transitions.ArmorUp, null);
        }

        public void ArmorDown()
        {
            // The state returns to Visible before the exit trigger is sent, so that trigger's
            // StayRevealed event has a handler that applies it.
            SafetyMachine.Event(Transitions.ArmorDown, null);
            SetAnimationTrigger(AnimatorParameters.ExitTrigger.Id);
        }

        public void SetAnimationTrigger(int animTriggerId)
        {
            // Only Enter and Idle request the reveal transition, which is the one registered from
            // Hidden. Every other trigger requests StayRevealed and takes effect only while
            // Visible.
            Transitions transition = Transitions.StayRevealed;
            if(animTriggerId == AnimatorParameters.EnterTrigger.Id || animTriggerId == AnimatorParameters.IdleTrigger.Id)
            {
                transition = Transitions.TheBigReveal;
            }

            if(MusicSynchComponent != null)
            {
                // The transition and trigger id are captured for the callback. When
                // MusicSynchComponent runs it, the callback raises the event and then updates the
                // animator speed for this trigger.
                MusicSynchComponent.CheckMusicDelayForAnimatorTrigger(animTriggerId, ()=>
                                                                      {
                    SetAnimatorTrigger(transition, animTriggerId);
                } );
            }
            else
            {
                SafetyMachine.Event( transition, new AvatarStateMachine<States, Transitions>.ArgMeta { ParameterId = animTriggerId, Trigger = true } );
                // Without music sync, the MusicSynch speed modifier is set to 1.0, which is normal
                // speed.
                AnimatorSpeedController.SetModifier("MusicSynch", 1.0f);
            }
        }

        private void SetAnimatorTrigger(Transitions transition, int paramId)
        {
            SafetyMachine.Event( transition, new AvatarStateMachine<States, Transitions>.ArgMeta { ParameterId = paramId, Trigger = true } );

            MusicSynchComponent.UpdateAnimatorSpeed(Animator, AnimatorSpeedController, paramId);
        }

        public void SetAnimationInteger(int integerId, int value)
        {
            // Integer writes always use StayRevealed, so they are applied only while Visible.
            SafetyMachine.Event( Transitions.StayRevealed, new AvatarStateMachine<States, Transitions>.ArgMeta { ParameterId = integerId, Integer = value } );
        }

        public void RegisterForAnimationExitAction(int id, EventHandler<StateMachineBehaviourListener.AnimatorEventArgs> handleTimelineEnded)
        {
            StateChangeListener.RegisterExitAction(id, handleTimelineEnded);
        }

        public void UnRegisterForAnimationExitAction(int id, EventHandler<StateMachineBehaviourListener.AnimatorEventArgs> handleTimelineEnded)
        {
            StateChangeListener.UnRegisterExitAction(id, handleTimelineEnded);
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // Always false, so the avatar never reports that it contains a screen point.
            return false;
        }

        public Vector3 GetHeroProjectilePosition()
        {
            // Projectiles start at the muzzle when one is assigned, and otherwise at the avatar's
            // own position.
            return MuzzleOrigin != null ? MuzzleOrigin.position : transform.position;
        }

        private void InterpretArgsMeta(AvatarStateMachine<States, Transitions>.ArgMeta argMeta)
        {
            // Only the first value present is applied, checked in the order integer, bool, float,
            // then trigger. An ArgMeta with none of them changes nothing.
            if (argMeta.Integer.HasValue)
            {
                Animator.SetInteger(argMeta.ParameterId, argMeta.Integer.Value);
            }
            else if (argMeta.Boolean.HasValue)
            {
                Animator.SetBool(argMeta.ParameterId, argMeta.Boolean.Value);
            }
            else if (argMeta.Float.HasValue)
            {
                Animator.SetFloat(argMeta.ParameterId, argMeta.Float.Value);
            }
            else if (argMeta.Trigger)
            {
                Animator.SetTrigger(argMeta.ParameterId);
            }
        }

        /// <summary>
        /// Handler for transitions that change state without writing to the Animator.
        /// </summary>
        private void DoNothing(AvatarStateMachine<States, Transitions>.ArgMeta argMeta)
        {
        }
    }
}
