/*
 * Builds and manages the reward area of a quest panel: either a single card reward or one icon per
 * reward tier, laid out in top and bottom rows. Init stores the config, data and card
 * dependencies, hides the collect button and card holder, and forwards button taps to
 * CollectButtonPressedSignal. It then calls Setup. Setup destroys any previous card or icons,
 * builds a card view when the reward names a card id, and otherwise creates the tier icons with
 * their text and sprite. SetCollectable shows the collect button and plays each icon's ready
 * animation.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.UI;
using BravoNor.UI.RewardFactory;
using strange.extensions.signal.impl;
using UnityEngine;
using JetBrains.Annotations;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestPanelRewardGroupView : MonoBehaviour
    {
        [Header("Reward Panel")]
        [SerializeField]
        public RectTransform TopGroup;
        
        [SerializeField]
        public RectTransform BottomGroup;

        /// <summary>
        /// Icons with an index below this go into TopGroup and the rest into BottomGroup. For
        /// example, with 2 columns and 3 rewards, indices 0 and 1 sit on top and index 2 below.
        /// </summary>
        [SerializeField]
        public int NumberOfColumns = 2;

        [SerializeField]
        public HeroesButton CollectButton;
        
        [Header("Card View")]
        [SerializeField]
        public RectTransform CardViewHolder;
        
        [Header("Tween Values")]
        [SerializeField]
        public float CollectTweenTime = 0.25f;

        [SerializeField]
        public float CollectFadeTime = 0.15f;

        [SerializeField]
        public LeanTweenType CollectTweenType = LeanTweenType.easeOutQuad;

        [SerializeField]
        public float DelayBetweenMultipleRewards = 0.4f;

        [NonSerialized]
        public readonly List<QuestPanelRewardIconView> RewardIconViews = new List<QuestPanelRewardIconView>();

        private QuestPanelConfig Config;
        
        public Signal CollectButtonPressedSignal = new Signal();
        
        private IRewardCardViewFactory CardViewController;

        private ShowRewardCardViewSignal ShowCardOverlaySignal;
        
        /// <summary>
        /// -1 means there is no card reward, and OnCardInspectionPanel does nothing in that case.
        /// </summary>
        private int CardId = -1;

        private CollectionCardFrameView CardRewardView;

        private QuestPanelView.DataArgs QuestPanelDataArgs;

        public void Init(QuestPanelConfig config, [NotNull] QuestPanelView.DataArgs args, IRewardCardViewFactory cardViewController, ShowRewardCardViewSignal showCardOverlaySignal)
        {
            Config = config;
            QuestPanelDataArgs = args;
            CardViewController = cardViewController;
            ShowCardOverlaySignal = showCardOverlaySignal;
            
            CollectButton.gameObject.SetActive(false);
            CardViewHolder.gameObject.SetActive(false);
            // The listener is added on every Init call.
            CollectButton.TapSignal.AddListener(CollectButtonPressedSignal.Dispatch);
            Setup();
        }
        
        /// <summary>
        /// Relies on Init having stored the data args and config. It can be called again to rebuild
        /// the area from the same data.
        /// </summary>
        public void Setup()
        {
            int numberOfRewards = QuestPanelDataArgs.RewardTiers.Count;
            DestroyExistingIconViews();
            
            // A card reward takes the whole area, so it is checked before any tier icons are made.
            SetupCardReward(QuestPanelDataArgs);
            
            if(CardRewardView != null)
            {
                //If Card Reward - Exit - no other rewards
                TopGroup.gameObject.SetActive(false);
                return;
            }
            
            TopGroup.gameObject.SetActive(true);
            
            CreateRewardIcons(numberOfRewards);

            // The types are requested for the same count as the tiers, so text index i lines up
            // with RewardTiers[i].
            List<QuestRewardType> rewardTypes = QuestRewardUtils.GetRewardTypes(QuestPanelDataArgs.Reward, numberOfRewards);
            for (int i = 0; i < numberOfRewards; i++)
            {
                QuestPanelRewardIconView rewardView = RewardIconViews[i];
                UIUtilities.SetTextDisableIfEmpty(rewardView.RewardText, QuestRewardUtils.GetRewardString(QuestPanelDataArgs.Reward, rewardTypes[i]));
                SetRewardIcon(QuestPanelDataArgs.RewardTiers[i], rewardView.RewardIcon);
            }
        }
        
        public void SetCollectable(bool canCollect)
        {
            if (CollectButton != null)
            {
                CollectButton.gameObject.SetActive(canCollect);
            }

            if (canCollect)
            {
                foreach (QuestPanelRewardIconView rewardIconView in RewardIconViews)
                {
                    rewardIconView.PlayReadyToCollectAnimation();
                }
            }
        }
        
        private void SetRewardIcon(int rewardTier, Image rewardIcon)
        {
            // A tier outside the config's icon list leaves the image's sprite unchanged.
            if (rewardTier >= 0 && rewardTier < Config.RewardLevelIcons.Count)
            {
                rewardIcon.overrideSprite = Config.RewardLevelIcons[rewardTier];
                gameObject.SetActive(true);
            }
        }

        private void CreateRewardIcons(int numberOfRewards)
        {
            for (int i = 0; i < numberOfRewards; i++)
            {
                RewardIconViews.Add(CreateRewardIconView(i));
            }

            // BottomGroup is shown whenever the reward count is at least NumberOfColumns.
            BottomGroup.gameObject.SetActive(numberOfRewards >= NumberOfColumns);
        }

        private QuestPanelRewardIconView CreateRewardIconView(int index)
        {
            return CreateRewardIconView(Config.RewardTemplate, index).GetComponent<QuestPanelRewardIconView>();
        }
        
        private CollectionCardFrameView CreateCardRewardIconView()
        {
            GameObject cardReward = Instantiate(Config.CardViewRewardPrefab);
            // If instantiation yields nothing, the card holder stays hidden and null is returned.
            if (cardReward == null)
            {
                return null;
            }

            CardViewHolder.gameObject.SetActive(true);
            cardReward.transform.SetParent(CardViewHolder.transform,false);
            cardReward.transform.SetAsFirstSibling();
            return cardReward.GetComponent<CollectionCardFrameView>();
        }

        private MonoBehaviour CreateRewardIconView(MonoBehaviour prefab, int index)
        {
            
            MonoBehaviour rewardView = Instantiate(prefab);
            // The false argument keeps the local layout values instead of preserving world
            // position under the new parent.
            rewardView.transform.SetParent(index < NumberOfColumns ? TopGroup : BottomGroup, false);
            return rewardView;
        }

        private void SetupCardReward(QuestPanelView.DataArgs dataArgs)
        {
            QuestReward questReward = dataArgs.Reward;
            if (questReward == null)
            {
                return;
            }

            // A missing card id is treated the same as -1, so it takes the tier-icon path.
            CardId = questReward.cardId ?? -1;
            if (CardId == -1)
            {
                return;
            }
            CardRewardView = CreateCardRewardIconView();
            CardRewardView.ShowOnlyCard();
            CardViewController.SetupCardView(CardRewardView, CardId);
        }

        /// <summary>
        /// Requires a card id and a card factory from Init, and then raises the card id for the
        /// inspection overlay.
        /// </summary>
        public void OnCardInspectionPanel()
        {
            if (CardId == -1 || CardViewController == null)
            {
                return;
            }
            ShowCardOverlaySignal.Dispatch(CardId);
        }

        /// <summary>
        /// Runs at the start of every Setup, so repeated calls do not stack views. Null entries,
        /// such as objects Unity has already destroyed, are skipped.
        /// </summary>
        private void DestroyExistingIconViews()
        {
            //Destroy the Card
            if (CardRewardView != null)
            {
                Destroy(CardRewardView.gameObject);
                CardRewardView = null;
            }

            for (int i = 0; i < RewardIconViews.Count; i++)
            {
                QuestPanelRewardIconView view = RewardIconViews[i];
                if (view == null)
                {
                    continue;
                }

                Destroy(view.gameObject);
            }

            RewardIconViews.Clear();
        }
    }
}
