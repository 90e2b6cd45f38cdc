/*
 * Unity component holding the serialized elements a reward panel needs: the amount label, the icon
 * rig, the animator with its trigger and state names, and the tween settings. Its controller reads
 * these fields and subscribes to OnStartRewardTweenSignal. StartRewardTween raises that signal,
 * and Hide deactivates the whole object.
 */
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.GameOver
{
    public abstract class GameOverRewardsBasePresentationView : MonoBehaviour, GameOverRewardPresentationView
    {
        [Header("View Elements")] [SerializeField]
        public TextMeshProUGUI RewardAmount;

        [SerializeField] public GameObject RewardIconRig;

        [Header("Reward Animation")] [SerializeField]
        public Animator RewardAnimator;

        [SerializeField] public StateMachineBehaviourListener StateMachineBehaviourListener;
        [SerializeField] public string ShowAnim;
        [SerializeField] public string CollectAnim;
        [SerializeField] public string CollectAnimFinishedState;
        [SerializeField] public bool HideRewardDuringTween;

        [Header("Reward Tweening")] [SerializeField]
        public Canvas OverlayCanvas;

        [SerializeField] public string TweenTargetAutomationId;
        [SerializeField] public float RewardTweenTime;
        [SerializeField] public LeanTweenType RewardTweenType;
        [SerializeField] public float RewardFadeOutTime;
        [SerializeField] public AnimationCurve RewardScaleCurve;


        /// <summary>
        /// Not serialized, so each instance gets a fresh signal at creation instead of one restored
        /// from scene data.
        /// </summary>
        [System.NonSerialized] public Signal OnStartRewardTweenSignal = new Signal();


        public abstract GameOverRewardPresentationController CreateController();

        /// <summary>
        /// Only forwards to the signal, so the panel's controller decides what a tween start does.
        /// </summary>
        public void StartRewardTween()
        {
            OnStartRewardTweenSignal.Dispatch();
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
