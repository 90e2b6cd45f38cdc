using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.Game
{
    // Syncs animations to the beat of the tracks being played.
    [RequireComponent(typeof(Animator))]
    public class MusicSynchComponent : View
    {
        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        public struct MusicSynchConfig
        {
            public MusicSynchAction Action;
            public bool SynchAnimationSpeed;
        }

        public const float ZERO_TIME = 0f;
        public const string SPEED_MODIFIER_KEY = "MusicSynch";

        // We're using three lists here because the editor doesn't seem to like 
        // serializing a dictionary mapping an int to a custom class.
        public List<int> TriggersIdList = new List<int>();
        public List<MusicSynchAction> TriggersActionsList = new List<MusicSynchAction>();
        public List<bool> TriggersChangeSpeedList = new List<bool>();

        readonly Dictionary<int, MusicSynchConfig> TriggerActionMap = new Dictionary<int, MusicSynchConfig>();

        protected override void Start()
        {
            base.Start();
            // The three lists are parallel by index; if their lengths differ, nothing is mapped
            // and every trigger behaves as unsynchronized.
            if (TriggersIdList.Count == TriggersActionsList.Count &&
                TriggersActionsList.Count == TriggersChangeSpeedList.Count)
            {
                for (int i = 0; i < TriggersIdList.Count; ++i)
                {
                    MusicSynchConfig config = new MusicSynchConfig();
                    config.Action = TriggersActionsList[i];
                    config.SynchAnimationSpeed = TriggersChangeSpeedList[i];
                    // A repeated trigger id is not an error; the later index overwrites the
                    // earlier entry.
                    TriggerActionMap[TriggersIdList[i]] = config;
                }
            }
        }

        // Returns the amount of time that the animation with the given trigger
        // should lead the beat.  ZERO_TIME indicates no music synchronization.
        public float GetAnimSpeedForTrigger(int animTriggerId)
        {
            float time = ZERO_TIME;
            MusicSynchConfig config;
            // Triggers with SynchAnimationSpeed off still get a beat-aligned wait in
            // GetWaitTimeForTrigger, but keep normal playback speed here.
            if (TriggerActionMap.TryGetValue(animTriggerId, out config) &&
                config.SynchAnimationSpeed)
            {
                switch(config.Action)
                {
                case MusicSynchAction.Quarter:
                    time = SoundManager.GetNextBeatDuration();
                    break;
                case MusicSynchAction.Eight:
                    time = SoundManager.GetNextHalfBeatDuration();
                    break;
                case MusicSynchAction.Note:
                    time = SoundManager.GetNextBarDuration();
                    break;
                case MusicSynchAction.HalfNote:
                    time = SoundManager.GetNextHalfBarDuration();
                    break;
                default:
                    time = ZERO_TIME;
                    break;
                }
            }
            return time;
        }

        // call calback on next beat/bar/whatever that action is configured for
        public void CheckMusicDelayForAnimatorTrigger(int animTriggerId, System.Action callBack)
        {
            // An unmapped trigger waits ZERO_TIME, so the callback still runs, deferred by the
            // coroutine rather than called inline.
            float waitTime = GetWaitTimeForTrigger(animTriggerId);
            StartCoroutine(Wait(waitTime, callBack));
        }

        /// <summary>
        /// The callback is skipped if this component is disabled or destroyed before the wait ends,
        /// since the coroutine stops with it.
        /// </summary>
        private System.Collections.IEnumerator Wait(float time, System.Action callBack)
        {
            yield return new WaitForSeconds(time);
            callBack();
        }

        private float GetWaitTimeForTrigger(int animTriggerId)
        {
            float time = ZERO_TIME;
            MusicSynchConfig config;
            if (TriggerActionMap.TryGetValue(animTriggerId, out config))
            {
                switch (config.Action)
                {
                    case MusicSynchAction.Quarter:
                        time = SoundManager.GetTimeUntilNextBeat();
                        break;
                    case MusicSynchAction.Eight:
                        time = SoundManager.GetTimeUntilNextHalfBeat();
                        break;
                    case MusicSynchAction.Note:
                        time = SoundManager.GetTimeUntilNextBar();
                        break;
                    case MusicSynchAction.HalfNote:
                        time = SoundManager.GetTimeUntilNextHalfBar();
                        break;
                    default:
                        time = ZERO_TIME;
                        break;
                }
            }
            return time;
        }


        // The modifier value is derived from the amount of time we want the animation
        // to lead the music beat: Speed = animation length / leadInTime.
        //
        // If leadInTime is zero, simply set it to normal animation speed (1.0).
        public void UpdateAnimatorSpeed(Animator animator, AnimatorSpeedController speedController, int animTriggerId)
        {
            // Reads layer 0 only, so the length is that of the state current when this is called,
            // not necessarily the one the trigger starts.
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            float leadInTime = GetAnimSpeedForTrigger(animTriggerId);
            float speed = 1.0f;
            // Zero lead-in would divide by zero. Example: a 2 s clip led in over 0.5 s plays at
            // speed 4.
            if (!leadInTime.Equals(ZERO_TIME))
            {
                speed = info.length / leadInTime;
            }
            // Always sets the keyed modifier, so an unsynchronized trigger resets a speed left by
            // an earlier synchronized one back to 1.
            speedController.SetModifier(SPEED_MODIFIER_KEY, speed);
        }
    }
}
