/*
 * Flies each quest reward icon from the quest panel to its HUD counter and reports progress as the
 * icons land. CollectRewards pairs each icon in RewardsIconViewList, by index, with a reward type
 * from QuestRewardUtils.GetRewardTypes. For each pair it builds a flight controller and a copy of
 * the icon, aims the copy at the gem counter or the collection icon, and staggers the starts by
 * DelayBetweenMultipleRewards. When a flight lands, OnRewardCollected gives HUD feedback, plays a
 * sound and invokes the per-reward callback. A RewardsTracker shared by all flights counts the
 * landings and fires OnRewardAllCollectedAction when the count reaches the number of icons. The
 * injected properties must be set before CollectRewards runs.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestRewardTweenTweenUtil : IQuestRewardTweenUtil
    {
        [Inject]
        public TopHudProvider TopHudProvider { private get; set; }

        [Inject]
        public AnimateGemIncreaseSignal AnimateGemIncreaseSignal { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        /// <summary>
        /// Evaluated on every access rather than cached, so it always uses whichever top HUD the
        /// provider returns at that moment.
        /// </summary>
        HudView HudView => TopHudProvider.GetTopHud();

        
        /// <summary>
        /// Serialized fields are tuning values saved with the owning object. NonSerialized fields
        /// must be filled for each call before CollectRewards, because the lazy properties and the
        /// flight setup read them.
        /// </summary>
        [Serializable]
        public class RewardCollectionArgs
        {
            [SerializeField]
            public float TweenTime;
            
            [SerializeField]
            public float FadeTime;
            
            [SerializeField]
            public LeanTweenType TweenType;
            
            [SerializeField]
            public float DelayBetweenMultipleRewards;

            /// <summary>
            /// When null, reward sounds are skipped even if PlaySoundOnRewardCollected is true.
            /// </summary>
            [SerializeField]
            public QuestPanelConfig QuestPanelConfig;

            [SerializeField]
            public bool PlaySoundOnRewardCollected;
            
            [SerializeField]
            public CollectionCardFrameView RewardCardFrameView;
            
            /// <summary>
            /// Order matters: the icon at index i is paired with the i-th entry from
            /// QuestRewardUtils.GetRewardTypes.
            /// </summary>
            [NonSerialized]
            public IList<QuestPanelRewardIconView> RewardsIconViewList;
            
            [NonSerialized]
            public Transform RewardPanelTransform;
            
            [NonSerialized]
            public Action OnRewardCollectedAction;
            
            [NonSerialized]
            public Action OnRewardAllCollectedAction;
            
            [NonSerialized]
            public QuestPanelView.DataArgs DataArgs;

            /// <summary>
            /// Parent for every flight controller and, unless MainCanvas is assigned, the root of
            /// the canvas lookup. It must be set before any of the lazy properties below are read.
            /// </summary>
            [NonSerialized]
            public GameObject ParentViewWithCanvas;

            private Transform ParentTransformInstance;
            private Canvas MainCanvasInstance;
            private RectTransform MainCanvasRectTransformInstance;

            public Transform ViewTransform
            {
                // Cached on first read, so a later change to ParentViewWithCanvas does not affect
                // this value.
                get { return ParentTransformInstance ?? (ParentTransformInstance = ParentViewWithCanvas.transform); }
            }

            public Canvas MainCanvas
            {
                // Finds the first Canvas on ParentViewWithCanvas or its children, unless a canvas
                // was already assigned through the setter.
                get { return MainCanvasInstance ?? (MainCanvasInstance = ParentViewWithCanvas.GetComponentInChildren<Canvas>()); }
                set { MainCanvasInstance = value; }
            }

            public RectTransform MainCanvasRectTransform
            {
                // The space in which flight target bounds are measured. The result is null if the
                // canvas transform is not a RectTransform.
                get { return MainCanvasRectTransformInstance ?? (MainCanvasRectTransformInstance = MainCanvas.transform as RectTransform); }
            }
        }

        public QuestRewardTweenTweenUtil()
        {

        }

        /// <summary>
        /// With an empty icon list the completion callback runs at once and no flights start.
        /// Otherwise all flights share one tracker, so completion fires after the last landing,
        /// whatever order the flights land in.
        /// </summary>
        public void CollectRewards([NotNull]RewardCollectionArgs args)
        {
            int rewardCount = args.RewardsIconViewList.Count;
            if (rewardCount == 0)
            {
                args.OnRewardAllCollectedAction();

                return;
            }

            var rewardTracker = new RewardsTracker
            {
                Args = args,
                CompletedRewards = 0,
                RewardCount = rewardCount,
            };

            // Padding with None makes the list at least rewardCount long, so indexing by i never
            // runs short. For example, a reward with gems and a card shown on three icons gives
            // Gems, Card, None.
            var rewardTypes = QuestRewardUtils.GetRewardTypes(args.DataArgs.Reward, rewardCount);
            for (int i = 0; i < rewardCount; i++)
            {
                // Each reward gets its own controller, so each icon can fly on its own delay.
                var flyingController = CreateNewDeckEditorFlyingCardController(args);

                var icon = args.RewardsIconViewList[i];
                GameObject rewardHolderIcon;
                var rewardHolder = CreateFlyingRewardHolder(args.RewardPanelTransform, icon, out rewardHolderIcon);

                var rewardType = rewardTypes[i];

                var targetTransform = GetTargetTransformFromRewardType(rewardType, rewardHolder);

                SetupFlyingController(flyingController, args, rewardHolder, rewardHolderIcon, targetTransform);
                
                // Delays grow in equal steps: a gap of 0.2 gives the third reward (i = 2) a delay
                // of 0.4.
                flyingController.SetDelay(i * args.DelayBetweenMultipleRewards);

                // rewardType is declared inside the loop, so each callback captures its own value
                // rather than the loop's last one.
                flyingController.StartFlight(() => OnRewardCollected(rewardTracker, rewardType));
            }
        }

        /// <summary>
        /// Stays silent when sounds are disabled, when no config is set, or when the slot is
        /// padding. The padding check also keeps None away from GetRewardSoundData, where it would
        /// throw.
        /// </summary>
        private void PlaySoundOnRewarded(RewardCollectionArgs args, QuestRewardType rewardType)
        {
            if (!args.PlaySoundOnRewardCollected || args.QuestPanelConfig == null || rewardType == QuestRewardType.None)
            {
                return;
            }

            var genericSoundData = GetRewardSoundData(args.QuestPanelConfig, rewardType);
            
            GenericSoundSignal.Dispatch(genericSoundData);
        }

        /// <summary>
        /// Maps each real reward type to its audio event name from the config. Any type without a
        /// case here throws.
        /// </summary>
        private GenericSoundData GetRewardSoundData([NotNull]QuestPanelConfig config, QuestRewardType rewardType)
        {
            string eventName ;
            
            switch (rewardType)
            {
                case QuestRewardType.Gems:
                    eventName = config.AudioEventRewardGems;
                    break;
                case QuestRewardType.Sparks:
                    eventName = config.AudioEventRewardSparks;
                    break;
                case QuestRewardType.Pack:
                    eventName = config.AudioEventRewardPacks;
                    break;
                case QuestRewardType.Card:
                    eventName = config.AudioEventRewardCard;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("rewardType", rewardType, null);
            }
            
            return GenericSoundData.GetInstance(eventName);
        }

        /// <summary>
        /// Gems fly to the gem counter; sparks, packs and cards fly to the collection icon. Padding
        /// slots target their own holder.
        /// </summary>
        private RectTransform GetTargetTransformFromRewardType(QuestRewardType rewardType, GameObject rewardHolder)
        {
           switch (rewardType)
            {
                case QuestRewardType.Sparks:
                case QuestRewardType.Pack:
                case QuestRewardType.Card:
                    return HudView.HudCollectionIconView.transform as RectTransform;
                case QuestRewardType.Gems:
                    return HudView.GemCounterView.transform as RectTransform;
                case QuestRewardType.None:
                    return rewardHolder.transform as RectTransform;
                default:
                    throw new ArgumentOutOfRangeException("rewardType", rewardType, null);
            }
        }

        /// <summary>
        /// Completion fires when the count reaches RewardCount, which is never zero here.
        /// </summary>
        void CountCollectedRewardAndCheckForCompletion(RewardsTracker rewardsTracker)
        {
            rewardsTracker.CompletedRewards++;
            if (rewardsTracker.RewardCount == rewardsTracker.CompletedRewards)
            {
                rewardsTracker.Args.OnRewardAllCollectedAction();
            }
        }

        /// <summary>
        /// Runs when a flight lands. HUD feedback comes first, then the sound, then the per-reward
        /// callback, and only then the count, so the all-collected action always follows the last
        /// reward's own callback.
        /// </summary>
        private void OnRewardCollected(RewardsTracker rewardTracker, QuestRewardType rewardType)
        {

            switch (rewardType)
            {
                case QuestRewardType.Gems:

                    // Passes the reward's whole gem amount, not a share per icon.
                    AnimateGemIncreaseSignal.Dispatch(rewardTracker.Args.DataArgs.Reward.gems);
                    break;
                case QuestRewardType.Sparks:
                case QuestRewardType.Pack:
                case QuestRewardType.Card:
                    HudView.HudCollectionIconView.Bump();
                    break;
                case QuestRewardType.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("rewardType", rewardType, null);
            }
            
            PlaySoundOnRewarded(rewardTracker.Args, rewardType);
            
            // OnRewardCollectedAction is optional, unlike OnRewardAllCollectedAction, which is
            // invoked without a null check.
            rewardTracker.Args.OnRewardCollectedAction?.Invoke();
            CountCollectedRewardAndCheckForCompletion(rewardTracker);
        }

        /// <summary>
        /// Creates a new GameObject under ViewTransform carrying a FlyingUiObjectController that
        /// draws over MainCanvas.
        /// </summary>
        private FlyingUiObjectController CreateNewDeckEditorFlyingCardController(RewardCollectionArgs args)
        {
            var cardReceiverPrefab = new GameObject("FlightController");

            cardReceiverPrefab.transform.SetParent(args.ViewTransform, false);
            var flyingCardController = cardReceiverPrefab.AddComponent<FlyingUiObjectController>();
            
            flyingCardController.SetOverlayCanvas(args.MainCanvas);

            return flyingCardController;
        }

        private void SetupFlyingController(FlyingUiObjectController flyingController, 
            RewardCollectionArgs args, 
            GameObject rewardHolder, 
            GameObject rewardHolderIcon, 
            RectTransform targetTransform)
        {
            // The target's bounds are measured in the main canvas's space, and the flight aims at
            // their centre.
            var bounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(args.MainCanvasRectTransform, targetTransform);
            
            var targetPosition = new Vector2(bounds.center.x, bounds.center.y);

            flyingController.TrackSpecificTarget(targetPosition)
                            .SetFlightStyle(args.TweenTime, args.TweenType)
                            .SetFadeOut(args.FadeTime);
            // The object that flies is the copied icon; the panel's own icon is not moved here.
            flyingController.SetSourceGameObject(rewardHolderIcon.gameObject, rewardHolder.transform as RectTransform);
        }

        /// <summary>
        /// The holder takes the icon view's size and sits in the reward panel. The icon copy is
        /// created without a parent and handed back through the out parameter.
        /// </summary>
        private GameObject CreateFlyingRewardHolder(Transform transform, QuestPanelRewardIconView iconView, out GameObject rewardHolderIcon)
        {
            var rewardHolder = new GameObject("FlyingRewardHolder", typeof(RectTransform));

            SetupFlyingRewardHolderTransform(rewardHolder.transform, iconView.transform, transform);

            rewardHolderIcon = SetupFlyingRewardHolderIcon(iconView);
            

            return rewardHolder;
        }

        private static GameObject SetupFlyingRewardHolderIcon(QuestPanelRewardIconView iconView)
        {
            var rewardIcon = new GameObject("FlyingRewardIcon",
                typeof(RectTransform), typeof(Image), typeof(ImageAlphaSplitTextureSetter));

            var rewardIconTransform = rewardIcon.transform as RectTransform;

            // Copies the layout from the panel icon. overrideSprite is used so that any sprite
            // override currently shown in the panel is the one that flies.
            UIUtilities.CopyRectTransform(iconView.RewardIcon.transform as RectTransform, rewardIconTransform);

            var image = rewardIcon.GetComponent<Image>();
            image.sprite = iconView.RewardIcon.overrideSprite;
            image.material = iconView.RewardIcon.material;
            return rewardIcon;
        }

        private void SetupFlyingRewardHolderTransform(Transform flyingRewardTransform, Transform sizeTransform,
            Transform parentTransform)
        {
            var flyingRewardRectTransform = flyingRewardTransform as RectTransform;
            
            //To position your object, use the anchorMin and anchorMax properties.
            flyingRewardRectTransform.anchorMin = Vector2.one / 2f;
            flyingRewardRectTransform.anchorMax = Vector2.one / 2f;
            // Only the size is copied from the source. Because both anchors sit at the centre,
            // sizeDelta equals the actual width and height.
            flyingRewardRectTransform.sizeDelta = (sizeTransform as RectTransform).sizeDelta;

            // Passing false keeps the local layout just set instead of preserving the world
            // position.
            flyingRewardRectTransform.transform.SetParent(parentTransform, false);
        }

        /// <summary>
        /// Shared by all flights of one CollectRewards call. CompletedRewards rises by one per
        /// landing until it equals RewardCount.
        /// </summary>
        private class RewardsTracker
        {
            public int RewardCount;
            public int CompletedRewards;
            public RewardCollectionArgs Args;
        }
    }
}
