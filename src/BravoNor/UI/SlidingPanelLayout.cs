/*
 * Shows one panel of an inspector-assigned list at a time, sliding panels horizontally by tweening
 * their anchored x and colouring one indicator image per panel. Awake numbers the panels and
 * builds the indicator row from template images, and Start takes the container width as the
 * off-screen distance and snaps to CurrentStep. SetCurrentStep resets every panel off-screen and
 * inactive, puts the previously shown panel back at zero, then slides the new panel in from one
 * side while the old one slides out the other side. The instant path skips tweens. CurrentStep,
 * ActivePanel, PositionOffScreenValue and each panel's PanelTween tie these paths together.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI {
    [RequireComponent(typeof(RectTransform))]
    public class SlidingPanelLayout : UIBehaviour {
        /// <summary>
        /// Anchored x of a panel that is fully in view; off-screen positions are this value plus or
        /// minus the container width.
        /// </summary>
        const float POSITION_ON_SCREEN_VALUE = 0.0f;
        
        /// <summary>
        /// Per-panel state: the panel object set in the inspector, plus the indicator image,
        /// running tween and list position, which are filled at runtime and kept out of serialized
        /// data.
        /// </summary>
        [Serializable]
        public class PanelData {
            [SerializeField]
            public GameObject PanelObject;
            
            [NonSerialized]
            public Image EnabledIndicatorImage;
            
            [NonSerialized]
            public LTDescr PanelTween;
            
            [NonSerialized]
            public int Index;
            
            RectTransform RectTransform;
            
            /// <summary>
            /// Looks up the panel's RectTransform on first use and caches it in the private field;
            /// it is null when the panel's transform is not a RectTransform.
            /// </summary>
            public RectTransform PanelTransform => RectTransform = RectTransform ?? PanelObject.transform as RectTransform;

            /// <summary>
            /// The panel's horizontal anchored position, which every slide tween drives; reads
            /// return 0 and writes are ignored without a RectTransform, and writes leave y
            /// untouched.
            /// </summary>
            public float PositionOffset {
                get => PanelTransform == null 
                    ? 0.0f 
                    : PanelTransform.anchoredPosition.x;
                set {
                    if (PanelTransform == null) {
                        return;
                    }
                    
                    Vector2 anchoredPosition = PanelTransform.anchoredPosition;
                    anchoredPosition.x = value;
                    PanelTransform.anchoredPosition = anchoredPosition;
                }
            }
            
            /// <summary>
            /// Mirrors the panel object's own active flag (activeSelf), so a panel under an
            /// inactive parent still reads as active; a missing object reads as inactive.
            /// </summary>
            public bool IsPanelActive {
                get => PanelObject != null && PanelObject.activeSelf;
                set {
                    if (PanelObject == null) {
                        return;
                    }
                    PanelObject.SetActive(value);
                }
            }
        }

        [SerializeField, Header("Panel Data")]
        public PanelData[] PanelDataList;
        
        public int CurrentStep { get; private set; }
        public int StepCount => PanelDataList == null ? 0 : PanelDataList.Length;

        [SerializeField]
        public AnimationCurve TransitionAnimationCurve;
        
        [SerializeField, Header("Panel Selector Data")]
        public Color ActiveSpriteColor = new Color32(126, 210, 53, 255);
        
        [SerializeField]
        public Color InactiveSpriteColor = new Color32(19, 73, 86, 255);
        
        [SerializeField, Header("Info selector data")]
        public bool ShowProgressiveIndicator;
        
        [SerializeField]
        public RectTransform PanelIndicatorGroupTransform;
        
        [SerializeField]
        public Image PanelIndicatorImage;
        
        [SerializeField]
        public Image PanelSeperatorImage;
        
        [Header("Animation Data")] 
        [SerializeField]
        public float TransitionTime = 0.5f;

        /// <summary>
        /// Panel last made current; ResetPanels re-shows it at zero before SetActivePanel replaces
        /// it, which keeps the outgoing panel active so it can be slid out.
        /// </summary>
        PanelData ActivePanel;
        
        /// <summary>
        /// Horizontal distance that puts a panel fully outside the container, read from the
        /// container's width in Start and on every resize.
        /// </summary>
        float PositionOffScreenValue;
        RectTransform RectTransform;

        public void NextPanel() {
            SetCurrentStep(CurrentStep + 1);
        }

        public void PreviousPanel() {
            SetCurrentStep(CurrentStep - 1);
        }
        
        public void NextPanelInstant() {
            SetActivePanelInstant(CurrentStep + 1);
        }

        public void PreviousPanelInstant() {
            SetActivePanelInstant(CurrentStep - 1);
        }
        
        /// <summary>
        /// Ignores repeats and out-of-range steps, so with 3 panels NextPanel at step 2 asks for 3
        /// and nothing happens. CurrentStep is updated before SetActivePanel because the slide-in
        /// and slide-out helpers compare panel indices against it.
        /// </summary>
        public void SetCurrentStep(int panelIndex) {
            if (CurrentStep == panelIndex || panelIndex < 0 || panelIndex >= StepCount) {
                return;
            }

            int previousIndex = CurrentStep;
            CurrentStep = panelIndex;
            SetActivePanel(panelIndex, previousIndex);
        }

        /// <summary>
        /// Has no same-step check, so passing the current step re-applies the layout; Start relies
        /// on this to place panels for step 0.
        /// </summary>
        public void SetActivePanelInstant(int panelIndex) {
            if (panelIndex < 0 || panelIndex >= StepCount) {
                return;
            }

            ResetPanels();
            CurrentStep = panelIndex;

            // Every panel, including the previous one that ResetPanels left visible, ends inactive
            // at the off-screen offset before the target is shown at zero.
            for (int i = 0; i < StepCount; i++) {
                var panelData = GetPanelData(PanelDataList, i);
                ApplyTransitionState(panelData, false);
            }
            
            ActivePanel = GetPanelData(PanelDataList, panelIndex);
            ApplyPositionTransitionState(ActivePanel, true, 0.0f);
        }

        protected override void Awake() {
            base.Awake();
            RectTransform = GetComponent<RectTransform>();
            SetPanelsIndexValue();
            ConstructPanelIndicators();
        }

        protected override void Start() {
            base.Start();
            PositionOffScreenValue = RectTransform.rect.width;
            
            SetInactiveSprites();
            
            SetActivePanelInstant(CurrentStep);
        }

        protected override void OnRectTransformDimensionsChange() {
            // RectTransform is assigned only in Awake, so a resize notice before that is ignored.
            // The new width only affects later placements; panels already parked off-screen keep
            // the old offset until the next reset.
            if (RectTransform == null) {
                return;
            }
            
            PositionOffScreenValue = RectTransform.rect.width;
        }

        /// <summary>
        /// Stores each panel's list position on the panel so the colour logic can compare it with
        /// CurrentStep; null entries are skipped.
        /// </summary>
        void SetPanelsIndexValue() {
            for (int i = 0; i < StepCount; i++) {
                var panelData = GetPanelData(PanelDataList, i);
                if (panelData == null) {
                    continue;
                }
                panelData.Index = i;
            }
        }

        void ConstructPanelIndicators() {
            if (PanelIndicatorGroupTransform == null) {
                return;
            }

            int stepCount = StepCount;
            

            int index = 0;
            // Always have at least one step indicator and one step seperator
            SetupPanelIndicator(PanelIndicatorImage, PanelSeperatorImage);
            // The template image becomes panel 0's indicator, and the template separator stays
            // visible only when a second panel follows. With 3 panels, panel 0 uses the templates,
            // panel 1 gets a cloned indicator and separator, and panel 2 gets a cloned indicator
            // with no separator.
            SetPanelDataImage(PanelDataList, index, PanelIndicatorImage);
            index++;
            PanelSeperatorImage.gameObject.SetActive(index < stepCount);
            
            for (; index < stepCount; index++) {
                Image newIndicatorImage = GenerateNewPanelIndicatorImage();
                // A separator is cloned only when another indicator follows, so none trails the
                // last one.
                Image newSeperatorImage = index + 1 < stepCount ? GenerateNewPanelSeperatorImage() : null;

                SetupPanelIndicator(newIndicatorImage, newSeperatorImage);
                SetPanelDataImage(PanelDataList, index, newIndicatorImage);
            }
        }

        void SetupPanelIndicator(Image indicatorImage, Image seperatorImage) {
            AttachImageToLayoutGroup(indicatorImage);
            AttachImageToLayoutGroup(seperatorImage);
        }

        void AttachImageToLayoutGroup(Image image) {
            if (image == null) {
                return;
            }

            image.transform.SetParent(PanelIndicatorGroupTransform, false);
        }

        Image GenerateNewPanelIndicatorImage() {
            var newGameObject = Instantiate(PanelIndicatorImage.gameObject);
            return newGameObject.GetComponent<Image>();
        }
        
        Image GenerateNewPanelSeperatorImage() {
            var newGameObject = Instantiate(PanelSeperatorImage.gameObject);
            return newGameObject.GetComponent<Image>();
        }

        /// <summary>
        /// ResetPanels runs before ActivePanel is replaced, so the outgoing panel is the one
        /// restored at zero and left active, and the slide-out loop finds only that panel. Moving
        /// to a lower index sets isReversed, which flips both slide directions.
        /// </summary>
        void SetActivePanel(int panelIndex, int previousIndex) {
            ResetPanels();
            
            ActivePanel = GetPanelData(PanelDataList, panelIndex);
            
            var tweenFactory = TweenFactory.GetInstance();
            bool isReversed = previousIndex > panelIndex;
            // With an 800-wide container going from step 1 to 2, the new panel slides from 800 to
            // 0 and the old one from 0 to -800; going from 2 to 1 they move from -800 to 0 and
            // from 0 to 800.
            SetPanelTweenTransitionIn(tweenFactory, panelIndex, isReversed);
            
            for (int i = 0; i < StepCount; i++) {
                SetPanelTweenTransitionOut(tweenFactory, i, isReversed);
            }
        }

        void ResetPanels() {
            DeselectAll();
            
            for (int i = 0; i < StepCount; i++) {
                var panelData = GetPanelData(PanelDataList, i);
                CancelPanelTween(panelData);
                ApplyPositionTransitionState(panelData, false, PositionOffScreenValue);
            }
            
            // ActivePanel still holds the panel shown before this change, so that panel goes back
            // in view at zero and stays active; on the first call it is null and skipped.
            ApplyPositionTransitionState(ActivePanel, true, POSITION_ON_SCREEN_VALUE);
        }

        void DeselectAll() {
            for (int i = 0; i < StepCount; i++) {
                SetPanelImageOverrideSpriteAndColor(PanelDataList, i, null, InactiveSpriteColor);
            }
        }

        void CancelPanelTween([CanBeNull] PanelData panelData) {
            if (panelData == null || panelData.PanelTween == null) {
                return;
            }
            
            panelData.PanelTween.cancel();
            panelData.PanelTween = null;
        }
        
        
        void SetPanelTweenTransitionIn(
            [NotNull] TweenFactory tweenFactory, 
            int panelIndex,
            bool isReversed) {
            var panelData = GetPanelData(PanelDataList, panelIndex);
            if (panelData == null || panelIndex != CurrentStep) {
                return;
            }

            float fromValue = PositionOffScreenValue* (isReversed ? -1 : 1);
            
            ApplyTransitionState(panelData, true);
            panelData.PanelTween = CreateTweenAnimation(
                tweenFactory, 
                panelData, 
                fromValue, 
                POSITION_ON_SCREEN_VALUE,
                false);
            
            panelData.PanelTween.setOnComplete(
                () => { panelData.PanelTween = null; });
        }

        void SetPanelTweenTransitionOut(
            [NotNull] TweenFactory tweenFactory,
            int panelIndex,
            bool isReversed) {
            var panelData = GetPanelData(PanelDataList, panelIndex);
            // Skips the incoming panel and every panel ResetPanels left inactive, which leaves
            // only the previously shown one.
            if (panelData == null || panelIndex == CurrentStep || !panelData.IsPanelActive) {
                return;
            }

            float isReversedMultiplier = isReversed ? -1.0f : 1.0f;
            
            // The slide starts from the panel's current offset, which is 0 after ResetPanels, and
            // ends on the side opposite to where the new panel enters.
            float fromValue = panelData.PositionOffset * isReversedMultiplier;
            float toValue = -PositionOffScreenValue * isReversedMultiplier;
            
            panelData.PanelTween = CreateTweenAnimation(
                tweenFactory, 
                panelData, 
                fromValue, 
                toValue,
                true);
            
            panelData.PanelTween.setOnComplete(
                () => {
                    ApplyTransitionState(panelData, false);   
                    panelData.PanelTween = null;
                });
        }

        LTDescr CreateTweenAnimation(
            [NotNull] TweenFactory tweenFactory,
            [NotNull] PanelData panelData,
            float fromValue,
            float toValue,
            bool transitionOut) {
            
            // Each interpolated value is written to PositionOffset, moving the panel's anchored x
            // from fromValue to toValue over TransitionTime seconds.
            var tweenAnimation = tweenFactory.Value(
                panelData.PanelObject, 
                (float positionOffset) => { panelData.PositionOffset = positionOffset; },
                fromValue,
                toValue,
                TransitionTime);
                    
            // The animationCurve tween type makes progress follow TransitionAnimationCurve instead
            // of a built-in ease.
            tweenAnimation.tweenType = LeanTweenType.animationCurve;
            tweenAnimation.animationCurve = TransitionAnimationCurve;
            tweenAnimation.setOnComplete(() => {
                if (transitionOut) {
                    ApplyTransitionState(panelData, false);    
                }
                panelData.PanelTween = null;
            });
            return tweenAnimation;
        }
        
        void ApplyPositionTransitionState(
            [CanBeNull] PanelData panelData,
            bool setActiveTo,
            float positionOffset) {
            
            if (panelData == null) {
                return;
            }
            
            Color calculatedColor;
            // With ShowProgressiveIndicator, the indicators of all panels up to CurrentStep get
            // the active colour (panels 0 to 2 at step 2). Otherwise only a panel being activated
            // gets it. An indicator changes colour only when its own panel passes through here.
            if (ShowProgressiveIndicator) {
                calculatedColor = panelData.Index <= CurrentStep
                    ? ActiveSpriteColor
                    : InactiveSpriteColor;
            } else {
                calculatedColor = setActiveTo
                    ? ActiveSpriteColor
                    : InactiveSpriteColor;
            }
            
            SetPanelImageOverrideSpriteAndColor(panelData, null, calculatedColor);
            
            panelData.IsPanelActive = setActiveTo;
            panelData.PositionOffset = positionOffset;
        }
        
        void ApplyTransitionState(
            [CanBeNull] PanelData panelData,
            bool setActiveTo) {
            
            ApplyPositionTransitionState(panelData, setActiveTo, PositionOffScreenValue);
        }

        void SetInactiveSprites() {
            for (int i = 0; i < StepCount; i++) {
                SetPanelImageOverrideSpriteAndColor(PanelDataList, i, null, InactiveSpriteColor);
            }
        }

        /// <summary>
        /// Bounds-checked lookup shared by the index-based helpers; it returns null for a negative
        /// index, a missing list or an index past the end, and callers then skip that panel.
        /// </summary>
        [CanBeNull]
        static PanelData GetPanelData(
            [CanBeNull] IList<PanelData> panelDataList,
            int panelIndex) {
            if (panelIndex < 0 ||
                panelDataList == null ||
                panelIndex >= panelDataList.Count) {
                return null;
            }

            return panelDataList[panelIndex];
        }

        static void SetPanelImageOverrideSpriteAndColor(
            [CanBeNull] PanelData panelData,
            [CanBeNull] Sprite overrideSprite,
            Color color) {
            
            var image = panelData == null ? null : panelData.EnabledIndicatorImage;
            
            if (image == null) {
                return;
            }
            
            // A null override sprite makes the Image fall back to its own sprite; every caller
            // passes null, so only the colour changes.
            image.overrideSprite = overrideSprite;
            image.color = color;
        }

        static void SetPanelImageOverrideSpriteAndColor(
            [CanBeNull] IList<PanelData> panelDataList,
            int panelIndex,
            [CanBeNull] Sprite overrideSprite,
            Color color) {
            
            var panelData = GetPanelData(panelDataList, panelIndex);
            SetPanelImageOverrideSpriteAndColor(panelData, overrideSprite, color);
        }
        
        static void SetPanelDataImage(
            [CanBeNull] IList<PanelData> panelDataList,
            int panelIndex,
            [CanBeNull] Image image) {
            
            var panelData = GetPanelData(panelDataList, panelIndex);
            if (panelData == null) {
                return;
            }

            panelData.EnabledIndicatorImage = image;
        }
    }
}
