/*
 * Drives a progress bar by moving the anchorMax of a RectTransform along one axis, with an
 * optional TextMeshPro label showing progress over total. The integer SetProgress stores the goal
 * values and computes the fraction. The float overload divides a raw value by the total, and the
 * tween calls it on every update. StartProgressTween animates a value from InitialProgress to
 * FinalProgress, dispatching a sound event on each update and the start and complete signals
 * around the animation. When a sound manager is set, each bar update also sends the fill
 * percentage to an RTPC.
 */
namespace BravoNor.UI
{
    using System;
    using BravoNor.Game;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;
    using BravoNor.Utilities;
    #pragma warning disable 0649

    public class HeroesProgressBar : MonoBehaviour
    {
        /// <summary>
        /// InitialProgress and FinalProgress are in the same units as Goal, not fractions: Goal 10
        /// with 3 to 7 animates the bar from 0.3 to 0.7.
        /// </summary>
        [Serializable]
        public class AnimationData
        {
            public int Goal;
            public float InitialProgress;
            public float FinalProgress;
            public float TweenAnimationTime;
            public LeanTweenType TweenType = LeanTweenType.easeOutQuad;
        }

        public enum FillDirection
        {
            LeftToRight,
            RightToLeft,
            TopToBottom,
            BottomToTop
        }

        /// <summary>
        /// {0} receives the progress and {1} the total; used whenever ProgressTextFormat is null or
        /// empty.
        /// </summary>
        public const string PROGRESS_FORMAT = "{0} / {1}";

        [SerializeField]
        public RectTransform BarTransform;

        [SerializeField]
        public Image BarImage;

        [SerializeField]
        public string ProgressTextFormat = PROGRESS_FORMAT;

        [SerializeField]
        public TextMeshProUGUI ProgressLabel;

        [SerializeField]
        public FillDirection Direction = FillDirection.LeftToRight;

        /// <summary>
        /// When true, the whole bar object is deactivated while total is zero or below.
        /// </summary>
        [SerializeField]
        public bool DisableOnEmpty = true;

        /// <summary>
        /// When false, the label's progress is clamped to the range 0 to total before formatting.
        /// </summary>
        [SerializeField] public bool ShowGreaterThanTotal;

        /// <summary>
        /// Set only by the integer SetProgressBar path; float updates from a tween leave these
        /// untouched.
        /// </summary>
        [NonSerialized]
        public int GoalProgress;

        [NonSerialized]
        public int GoalTotal;

        /// <summary>
        /// RTPC name that receives the fill percentage on each bar update when a sound manager is
        /// present.
        /// </summary>
        [NonSerialized]
        public string FillAmountRtpc;

        [NonSerialized]
        public string IncrementAudioEvent;

        [NonSerialized]
        public string DecrementAudioEvent;

        /// <summary>
        /// Applied to both numbers in the label; when null, plain ToString is used.
        /// </summary>
        private Func<int, string> ValueFormatter;

        public readonly strange.extensions.signal.impl.Signal<HeroesProgressBar> OnTweenStarted =
			new strange.extensions.signal.impl.Signal<HeroesProgressBar>();

        public readonly strange.extensions.signal.impl.Signal<HeroesProgressBar> OnTweenComplete =
			new strange.extensions.signal.impl.Signal<HeroesProgressBar>();

        private LTDescr CurrentTween;

        public BravoNor.Game.GenericSoundSignal GenericSoundSignal
        {
            protected get;
            set;
        }

        public global::SoundManagerInterface SoundManager
        {
            private get;
            set;
        }

        private void OnDestroy()
        {
            if (CurrentTween == null)
                return;

            CurrentTween.cancel();
            CurrentTween = null;
        }

        public void SetValueFormatter(Func<int, string> formatter)
        {
            ValueFormatter = formatter;
        }

        /// <summary>
        /// Label and bar round differently: progress 6.7 of 10 shows "6 / 10" while the bar fills
        /// to 0.67.
        /// </summary>
        public void SetProgress(float progress, int total)
        {
            int floorProgress = Mathf.FloorToInt(progress);
            SetProgressText(floorProgress, total);
            SetProgressBar(progress / total, total);
        }

        /// <summary>
        /// Besides the text and bar, this path records GoalProgress and GoalTotal.
        /// </summary>
        public void SetProgress(int progress, int total)
        {
            SetProgressText(progress, total);
            SetProgressBar(progress, total);
        }

        public void SetProgressColor(Color newColor)
        {
            if (BarImage != null)
            {
                BarImage.color = newColor;
            }
        }

        private void SetProgressBar(int progress, int total)
        {
            GoalProgress = progress;
            GoalTotal = total;
            // Casting both operands keeps the fraction: 3 of 4 gives 0.75 instead of integer
            // division's 0.
            SetProgressBar((float)progress / (float)total, total);
        }

        private void SetProgressBar(float progressPct, int total)
        {
            // Only the upper bound is clamped, so overshooting progress fills the bar exactly
            // once.
            if (progressPct > 1)
            {
                progressPct = 1;
            }

            if (DisableOnEmpty)
            {
                // Visibility follows total, not progress, so a bar at 0 of 10 stays visible.
                gameObject.SetActive(total > 0);
            }

            if (BarTransform != null)
            {
                // Only anchorMax moves. A fraction of 0.25 sets x to 0.25 for LeftToRight and to
                // 0.75 for RightToLeft; y is set to 0.75 for TopToBottom and to 0.25 for
                // BottomToTop.
                switch (Direction)
                {
                    case FillDirection.LeftToRight:
                        BarTransform.anchorMax = new Vector2(progressPct, BarTransform.anchorMax.y);
                        break;
                    case FillDirection.RightToLeft:
                        BarTransform.anchorMax = new Vector2(1 - progressPct, BarTransform.anchorMax.y);
                        break;
                    case FillDirection.TopToBottom:
                        BarTransform.anchorMax = new Vector2(BarTransform.anchorMax.x, 1 - progressPct);
                        break;
                    case FillDirection.BottomToTop:
                        BarTransform.anchorMax = new Vector2(BarTransform.anchorMax.x, progressPct);
                        break;
                }
            }

			if (this.SoundManager != null)
			{
				// The cast truncates: a fraction of 0.678 sends 67.
				int fillPercent = (int)(progressPct * 100.0f);
				this.SoundManager.SetRtpc(FillAmountRtpc, fillPercent);
			}
        }

        private void SetProgressText(int progress, int total)
        {
            if (ProgressLabel != null)
            {
                if (!ShowGreaterThanTotal)
                {
                    // Example: 12 of 10 displays "10 / 10" unless ShowGreaterThanTotal is set.
                    progress = Mathf.Clamp(progress, 0, total);
                }

                string progressString = (ValueFormatter != null) ? ValueFormatter(progress) : progress.ToString();
                string totalString = (ValueFormatter != null) ? ValueFormatter(total) : total.ToString();

                string newText = string.Format(String.IsNullOrEmpty(ProgressTextFormat) ? PROGRESS_FORMAT : ProgressTextFormat, progressString,
                    totalString);
                ProgressLabel.text = newText;
                // The label object is hidden only when formatting yields an empty string.
                ProgressLabel.gameObject.SetActive(!string.IsNullOrEmpty(newText));
            }
        }

        public LTDescr StartProgressTween(AnimationData data)
        {
            // Both flags are fixed from the start and end values. Equal values produce no sound
            // events, and a falling value uses DecrementAudioEvent on every update.
            bool barIsMoving = data.FinalProgress != data.InitialProgress;
            bool barIsIncrementing = data.FinalProgress - data.InitialProgress > 0;

            var tween = TweenFactory.GetInstance()
                .Value(gameObject,
                    newValue =>
                    {
                        // newValue is an absolute count, so it is passed with data.Goal through
                        // the float SetProgress, which divides it.
                        OnProgressTweenUpdated(newValue, data.Goal, barIsMoving, barIsIncrementing);
                    },
                    data.InitialProgress,
                    data.FinalProgress,
                    data.TweenAnimationTime);

            tween.tweenType = data.TweenType;
            // The completion callback dispatches OnTweenComplete; OnTweenStarted is dispatched as
            // soon as the tween is configured.
            tween.setOnComplete(OnTrackedTweenCompleted);

            this.OnTweenStarted.Dispatch(this);

            return tween;
        }

        private void OnProgressTweenUpdated(float newValue, int targetGoal, bool barIsMoving, bool barIsIncrementing)
        {
            this.SetProgress(newValue, targetGoal);
            // The sound signal is dispatched on each tween update, not once per tween.
            if (barIsMoving && this.GenericSoundSignal != null)
            {
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(barIsIncrementing ? IncrementAudioEvent : DecrementAudioEvent));
            }
        }
        private void OnTrackedTweenCompleted()
        {
            this.OnTweenComplete.Dispatch(this);
        }

        public void OnEnable()
        {
            if (ProgressLabel != null)
            {
                ProgressLabel.text = ProgressLabel.text; //This forces it to not hide if it's already set.
            }
        }
    }
}
